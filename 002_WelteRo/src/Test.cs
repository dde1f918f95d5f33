/*
 * A protobuf-serializable unit row. It holds scalar ids and drop values, twenty-three Vector2Unit
 * stat pairs, one Vector3Unit of attach points and a float radius. Set fills every field from one
 * parsed row of 35 strings, where column i goes to the member tagged i+1, and key returns unitId
 * as text.
 */
using System.Collections.Generic;
using ProtoBuf;
using DG.Tweening;

[ProtoContract]
public class Test : IProtoBufable
{
    /// <summary>
    /// ProtoMember numbers are the field tags in the serialized bytes. Renumbering or reusing one
    /// makes data written earlier load into the wrong member, so new members need fresh tags.
    /// </summary>
    private uint _unitId;
    [ProtoMember(1)]
    public uint unitId
    {
        get { return _unitId; }
        set { _unitId = value; }
    }
    private string _name;
    [ProtoMember(2)]
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }
    private uint _unitType;
    [ProtoMember(3)]
    public uint unitType
    {
        get { return _unitType; }
        set { _unitType = value; }
    }
    private uint _modelId;
    [ProtoMember(4)]
    public uint modelId
    {
        get { return _modelId; }
        set { _modelId = value; }
    }
    private uint _dropMoney;
    [ProtoMember(5)]
    public uint dropMoney
    {
        get { return _dropMoney; }
        set { _dropMoney = value; }
    }
    private uint _dropShareMoney;
    [ProtoMember(6)]
    public uint dropShareMoney
    {
        get { return _dropShareMoney; }
        set { _dropShareMoney = value; }
    }
    private uint _dropExp;
    [ProtoMember(7)]
    public uint dropExp
    {
        get { return _dropExp; }
        set { _dropExp = value; }
    }
    private uint _dropExpLvParam;
    [ProtoMember(8)]
    public uint dropExpLvParam
    {
        get { return _dropExpLvParam; }
        set { _dropExpLvParam = value; }
    }
    private uint _dropExpDist;
    [ProtoMember(9)]
    public uint dropExpDist
    {
        get { return _dropExpDist; }
        set { _dropExpDist = value; }
    }
    /// <summary>
    /// Holds a single uint parsed from column 9, not a collection.
    /// </summary>
    private uint _skillList;
    [ProtoMember(10)]
    public uint skillList
    {
        get { return _skillList; }
        set { _skillList = value; }
    }
    /// <summary>
    /// The Vector2Unit members stay null until Set or deserialization assigns them, so reading
    /// initHp.x on a fresh instance throws NullReferenceException.
    /// </summary>
    private Vector2Unit _initHp;
    [ProtoMember(11)]
    public Vector2Unit initHp
    {
        get { return _initHp; }
        set { _initHp = value; }
    }
    private Vector2Unit _hpRec;
    [ProtoMember(12)]
    public Vector2Unit hpRec
    {
        get { return _hpRec; }
        set { _hpRec = value; }
    }
    private Vector2Unit _initMp;
    [ProtoMember(13)]
    public Vector2Unit initMp
    {
        get { return _initMp; }
        set { _initMp = value; }
    }
    private Vector2Unit _mpRec;
    [ProtoMember(14)]
    public Vector2Unit mpRec
    {
        get { return _mpRec; }
        set { _mpRec = value; }
    }
    private Vector2Unit _initAnger;
    [ProtoMember(15)]
    public Vector2Unit initAnger
    {
        get { return _initAnger; }
        set { _initAnger = value; }
    }
    private Vector2Unit _angerRec;
    [ProtoMember(16)]
    public Vector2Unit angerRec
    {
        get { return _angerRec; }
        set { _angerRec = value; }
    }
    private Vector2Unit _initEnergy;
    [ProtoMember(17)]
    public Vector2Unit initEnergy
    {
        get { return _initEnergy; }
        set { _initEnergy = value; }
    }
    private Vector2Unit _energyRec;
    [ProtoMember(18)]
    public Vector2Unit energyRec
    {
        get { return _energyRec; }
        set { _energyRec = value; }
    }
    private Vector2Unit _moveSpeed;
    [ProtoMember(19)]
    public Vector2Unit moveSpeed
    {
        get { return _moveSpeed; }
        set { _moveSpeed = value; }
    }
    private Vector2Unit _sightDay;
    [ProtoMember(20)]
    public Vector2Unit sightDay
    {
        get { return _sightDay; }
        set { _sightDay = value; }
    }
    private Vector2Unit _sightNight;
    [ProtoMember(21)]
    public Vector2Unit sightNight
    {
        get { return _sightNight; }
        set { _sightNight = value; }
    }
    private Vector2Unit _adDamage;
    [ProtoMember(22)]
    public Vector2Unit adDamage
    {
        get { return _adDamage; }
        set { _adDamage = value; }
    }
    private Vector2Unit _searchRange;
    [ProtoMember(23)]
    public Vector2Unit searchRange
    {
        get { return _searchRange; }
        set { _searchRange = value; }
    }
    private Vector2Unit _adCastTime;
    [ProtoMember(24)]
    public Vector2Unit adCastTime
    {
        get { return _adCastTime; }
        set { _adCastTime = value; }
    }
    private Vector2Unit _adRate;
    [ProtoMember(25)]
    public Vector2Unit adRate
    {
        get { return _adRate; }
        set { _adRate = value; }
    }
    private Vector2Unit _adArmor;
    [ProtoMember(26)]
    public Vector2Unit adArmor
    {
        get { return _adArmor; }
        set { _adArmor = value; }
    }
    private Vector2Unit _apDamage;
    [ProtoMember(27)]
    public Vector2Unit apDamage
    {
        get { return _apDamage; }
        set { _apDamage = value; }
    }
    private Vector2Unit _apArmor;
    [ProtoMember(28)]
    public Vector2Unit apArmor
    {
        get { return _apArmor; }
        set { _apArmor = value; }
    }
    private Vector2Unit _critMulti;
    [ProtoMember(29)]
    public Vector2Unit critMulti
    {
        get { return _critMulti; }
        set { _critMulti = value; }
    }
    private Vector2Unit _critRate;
    [ProtoMember(30)]
    public Vector2Unit critRate
    {
        get { return _critRate; }
        set { _critRate = value; }
    }
    private Vector2Unit _dodgeRate;
    [ProtoMember(31)]
    public Vector2Unit dodgeRate
    {
        get { return _dodgeRate; }
        set { _dodgeRate = value; }
    }
    private Vector2Unit _attModRate;
    [ProtoMember(32)]
    public Vector2Unit attModRate
    {
        get { return _attModRate; }
        set { _attModRate = value; }
    }
    private Vector2Unit _attedModRate;
    [ProtoMember(33)]
    public Vector2Unit attedModRate
    {
        get { return _attedModRate; }
        set { _attedModRate = value; }
    }
    /// <summary>
    /// The only three-part field; its column must hold three numbers separated by '^'.
    /// </summary>
    private Vector3Unit _attachPoints;
    [ProtoMember(34)]
    public Vector3Unit attachPoints
    {
        get { return _attachPoints; }
        set { _attachPoints = value; }
    }
    /// <summary>
    /// A plain float stored under tag 35 and parsed from the last column.
    /// </summary>
    private float _unitRadius;
    [ProtoMember(35)]
    public float unitRadius
    {
        get { return _unitRadius; }
        set { _unitRadius = value; }
    }
    /// <summary>
    /// unitId 1001 gives "1001"; two rows with the same unitId produce the same key.
    /// </summary>
    public string key
    {
        get
        {
            return _unitId.ToString();
        }
    }
    /// <summary>
    /// Needs a list of at least 35 strings in tag order. It parses as it goes, so a bad column
    /// throws partway through and leaves the earlier fields already overwritten.
    /// </summary>
    public void Set(List<string> inArg0)
    {
        // uint.Parse rejects blanks, decimals such as "1.5" and negative numbers, throwing
        // FormatException or OverflowException.
        _unitId=uint.Parse(inArg0[0]);
        // Copied as it is, so any text, including an empty string, is accepted.
        _name=inArg0[1];
        _unitType=uint.Parse(inArg0[2]);
        _modelId=uint.Parse(inArg0[3]);
        // Columns 4 to 8 feed the five drop fields in order, so a shifted column in the source
        // data moves every later value into the wrong field.
        _dropMoney=uint.Parse(inArg0[4]);
        _dropShareMoney=uint.Parse(inArg0[5]);
        _dropExp=uint.Parse(inArg0[6]);
        _dropExpLvParam=uint.Parse(inArg0[7]);
        _dropExpDist=uint.Parse(inArg0[8]);
        _skillList=uint.Parse(inArg0[9]);
        // Vector2Unit splits each stat column on '^', so "100^5" gives x 100 and y 5.
        _initHp=new Vector2Unit(inArg0[10]);
        _hpRec=new Vector2Unit(inArg0[11]);
        _initMp=new Vector2Unit(inArg0[12]);
        _mpRec=new Vector2Unit(inArg0[13]);
        _initAnger=new Vector2Unit(inArg0[14]);
        _angerRec=new Vector2Unit(inArg0[15]);
        _initEnergy=new Vector2Unit(inArg0[16]);
        _energyRec=new Vector2Unit(inArg0[17]);
        _moveSpeed=new Vector2Unit(inArg0[18]);
        _sightDay=new Vector2Unit(inArg0[19]);
        _sightNight=new Vector2Unit(inArg0[20]);
        _adDamage=new Vector2Unit(inArg0[21]);
        _searchRange=new Vector2Unit(inArg0[22]);
        _adCastTime=new Vector2Unit(inArg0[23]);
        _adRate=new Vector2Unit(inArg0[24]);
        _adArmor=new Vector2Unit(inArg0[25]);
        _apDamage=new Vector2Unit(inArg0[26]);
        _apArmor=new Vector2Unit(inArg0[27]);
        _critMulti=new Vector2Unit(inArg0[28]);
        _critRate=new Vector2Unit(inArg0[29]);
        _dodgeRate=new Vector2Unit(inArg0[30]);
        _attModRate=new Vector2Unit(inArg0[31]);
        _attedModRate=new Vector2Unit(inArg0[32]);
        // For example, "0^1.8^0" gives x 0, y 1.8 and z 0.
        _attachPoints=new Vector3Unit(inArg0[33]);
        // float.Parse, like the parsing inside Vector2Unit and Vector3Unit, uses the current
        // culture's decimal separator, so how "0.5" is read depends on the device locale.
        _unitRadius=float.Parse(inArg0[34]);
    }
}
