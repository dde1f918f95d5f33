/*
 * Base player UI component that tints its name text with the inspector colour on Awake and
 * shortens names for display.
 */
using System;
using UnityEngine;  
using UnityEngine.UI;

public class DaAFriendPlayerUIBase : MonoBehaviour {
	public Elem_PlayerFace _playerface;
    public Color _nameColor;
    public Text strNameText;


    public virtual void Awake()
    {
        if (strNameText!=null)
        {
            strNameText.color = _nameColor;
        }
    }
    
    /// <summary>
    /// Trims trailing NUL and space padding, then cuts to leng characters and appends replace. For
    /// example, abcdef with 4 and .. gives abcd... A null _name throws.
    /// </summary>
    public virtual string SplitName(string _name, int leng, string replace)
    {

        string str = _name.TrimEnd('\0', ' ');
        Debug.LogFormat("<color=red>str={0} , length = {1}</color>", str, str.Length);
        int length = str.Length;
        if (length > leng)
        {
            str = str.Substring(0, leng);
            str += replace;
        }
        return str;
    }
}
