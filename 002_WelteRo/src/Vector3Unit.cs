/*
 * A protobuf-serializable triple of floats, created either empty or from a string separated by
 * '^'.
 */
using System;
using ProtoBuf;
using DG.Tweening;

[ProtoContract]
public class Vector3Unit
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
    private float _z;
    [ProtoMember(3)]
    public float z
    {
        get { return _z; }
        set { _z = value; }
    }
    public Vector3Unit()
    {

    }
    public Vector3Unit(string inArg0)
    {
        // For example, "0^1.2^0.5" gives x 0, y 1.2 and z 0.5. Fewer than three parts throws
        // IndexOutOfRangeException, and any extra parts are ignored.
        string[] tempArr = inArg0.Split('^');
        _x = float.Parse(tempArr[0]);
        _y = float.Parse(tempArr[1]);
        _z = float.Parse(tempArr[2]);
    }
}
