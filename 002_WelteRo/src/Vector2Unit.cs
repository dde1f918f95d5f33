/*
 * A protobuf-serializable pair of floats. The string constructor splits on '^', so "1.5^3" gives x
 * 1.5 and y 3, and it throws when there are fewer than two parts.
 */
using System;
using ProtoBuf;
using DG.Tweening;

[ProtoContract]
public class Vector2Unit
{
    private float _x;
    [ProtoMember(1)]
    public float x
    {
        get { return _x; }
        set { _x = value; }
    }
    private float _y;
    [ProtoMember(2)]
    public float y
    {
        get { return _y; }
        set { _y = value; }
    }
    public Vector2Unit()
    {

    }
    public Vector2Unit(string inArg0)
    {
        string[] tempArr = inArg0.Split('^');
        _x = float.Parse(tempArr[0]);
        _y = float.Parse(tempArr[1]);
    }
}
