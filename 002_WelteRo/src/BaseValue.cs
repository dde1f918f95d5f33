/*
 * A component that only stores values: one byte, one short, five ints, one long, one bool, strings
 * and two vectors. Each property just reads or writes its backing field, with no checks,
 * conversions or change notice, so other code uses the component as a shared slot for values tied
 * to a GameObject.
 */
using UnityEngine;

public class BaseValue : MonoBehaviour
{
    /// <summary>
    /// Fields set with new T() start at the type's default: zero for the numbers, false for the
    /// bool and a zero vector for the Vector3 fields.
    /// </summary>
    private byte m_Char = new byte();//字符
    private short m_Short = new short();//短整数
    private int m_Int = new int();//整数
    private int m_Int_2 = new int();//整数
	private	int m_Int_3 = new int();
	private	int m_Int_5 = new int();//整数
	private	int m_Int_6 = new int();//整数
    private long m_Long = new long();//长整数
    private bool m_Bool = new bool();//布尔
    /// <summary>
    /// The string fields start as null, not empty, until something assigns them.
    /// </summary>
    private string m_String;//名字
    private string m_String_2;//名字
    private Vector3 m_Vector3 = new Vector3();
    private Vector3 m_Vector3_2 = new Vector3();

    public byte BaseByte
    {
        get { return m_Char; }
        set { m_Char = value; }
    }

    public short BaseShort
    {
        get { return m_Short; }
        set { m_Short = value; }
    }

    public int BaseInt
    {
        get { return m_Int; }
        set { m_Int = value; }
    }

    public int BaseInt_2
    {
        get { return m_Int_2; }
        set { m_Int_2 = value; }
    }

    public int BaseInt_3
	{
        get { return m_Int_3; }
        set { m_Int_3 = value; }
    }

	public int BaseInt_5
	{
		get { return m_Int_5; }
		set { m_Int_5 = value; }
	}

	public int BaseInt_6
	{
		get { return m_Int_6; }
		set { m_Int_6 = value; }
	}

	public long BaseLong
    {
        get { return m_Long; }
        set { m_Long = value; }
    }

    public bool BaseBool
    {
        get { return m_Bool; }
        set { m_Bool = value; }
    }

    public string BaseString
    {
        get { return m_String; }
        set { m_String = value; }
    }

    public Vector3 BaseVector3
    {
        get { return m_Vector3; }
        set { m_Vector3 = value; }
    }
    public Vector3 BaseVector3_Two
    {
        get { return m_Vector3_2; }
        set { m_Vector3_2 = value; }
    }



}
