/*
 * A protobuf-serializable table row that pairs an id and a level with an exp value. Set fills it
 * from a parsed row of text.
 */
using System.Collections.Generic;
using ProtoBuf;
using DG.Tweening;

[ProtoContract]
public class HeroExpInfo : IProtoBufable
{
    private uint _id;
    [ProtoMember(1)]
    public uint id
    {
        get { return _id; }
        set { _id = value; }
    }
    private uint _level;
    [ProtoMember(2)]
    public uint level
    {
        get { return _level; }
        set { _level = value; }
    }
    private uint _exp;
    [ProtoMember(3)]
    public uint exp
    {
        get { return _exp; }
        set { _exp = value; }
    }
    public string key
    {
        get
        {
            // The key is "id_level", so id 3 at level 5 gives "3_5". HeroInfo.GetHeroExpInfo
            // builds this same form.
            return _id.ToString() + "_" + level.ToString();
        }
    }
    /// <summary>
    /// Needs at least three numeric strings in the order id, level, exp. uint.Parse throws on bad
    /// text.
    /// </summary>
    public void Set(List<string> inArg0)
    {
        _id=uint.Parse(inArg0[0]);
        _level=uint.Parse(inArg0[1]);
        _exp=uint.Parse(inArg0[2]);
    }
}
