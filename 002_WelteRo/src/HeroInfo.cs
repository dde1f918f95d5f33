/*
 * A protobuf-serializable hero table row, keyed by heroId as text. Set fills it from six columns.
 * GetHeroExpInfo uses the hero id and a level to fetch the matching HeroExpInfo from PBData.
 */
using System.Collections.Generic;
using ProtoBuf;
using DG.Tweening;

[ProtoContract]
public class HeroInfo : IProtoBufable
{
    private uint _heroId;
    [ProtoMember(1)]
    public uint heroId
    {
        get { return _heroId; }
        set { _heroId = value; }
    }
    private string _buyaoguanwo;
    [ProtoMember(2)]
    public string buyaoguanwo
    {
        get { return _buyaoguanwo; }
        set { _buyaoguanwo = value; }
    }
    private string _heroName;
    [ProtoMember(3)]
    public string heroName
    {
        get { return _heroName; }
        set { _heroName = value; }
    }
    private uint _unitId;
    [ProtoMember(4)]
    public uint unitId
    {
        get { return _unitId; }
        set { _unitId = value; }
    }
    private string _ctrlScript;
    [ProtoMember(5)]
    public string ctrlScript
    {
        get { return _ctrlScript; }
        set { _ctrlScript = value; }
    }
    private string _dialogue;
    [ProtoMember(6)]
    public string dialogue
    {
        get { return _dialogue; }
        set { _dialogue = value; }
    }
    public string key
    {
        get
        {
            // heroId 7 gives "7".
            return _heroId.ToString();
        }
    }
    /// <summary>
    /// Joins key and inArg0 with "_", so heroId 7 and "2" look up "7_2", which is HeroExpInfo.key
    /// for id 7 at level 2. The Dictionary indexer throws KeyNotFoundException when no such row
    /// exists.
    /// </summary>
    public HeroExpInfo GetHeroExpInfo(string inArg0,PBData inArg1)
    {
        return inArg1.HeroExpInfoDic[key+"_"+inArg0];
    }
    /// <summary>
    /// Only columns 0 and 3 are parsed as uint; the other four strings are stored as they are.
    /// </summary>
    public void Set(List<string> inArg0)
    {
        _heroId=uint.Parse(inArg0[0]);
        _buyaoguanwo=inArg0[1];
        _heroName=inArg0[2];
        _unitId=uint.Parse(inArg0[3]);
        _ctrlScript=inArg0[4];
        _dialogue=inArg0[5];
    }
}
