/*
 * The protobuf root that holds the three tables as dictionaries. HeroInfo.GetHeroExpInfo indexes
 * HeroExpInfoDic with a hero id and a level joined by "_".
 */
using System.Collections.Generic;
using ProtoBuf;
using DG.Tweening;

[ProtoContract]
public class PBData
{
    [ProtoMember(1)]
    public Dictionary<string,HeroExpInfo> HeroExpInfoDic=new Dictionary<string, HeroExpInfo>();
    [ProtoMember(2)]
    public Dictionary<string,HeroInfo> HeroInfoDic=new Dictionary<string, HeroInfo>();
    [ProtoMember(3)]
    public Dictionary<string,Test> TestDic=new Dictionary<string, Test>();
}
