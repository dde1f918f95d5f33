/*
 * Spreads a room code over the Text children of this object, one character per label, and keeps
 * the joined string in a StringBuilder that the text property returns. Labels are ordered by
 * GameObject name in Awake, which also reads their current text into the builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using evleren;
using UnityEngine;
using UnityEngine.UI;

// 只是刷文字的脚本
public class Elem_RoomCodeInputed : MonoBehaviour
{
    private List<Text> _lstText = new List<Text>();

    private StringBuilder _sb = new StringBuilder();

    void Awake()
    {
        _lstText.Clear();
        _lstText.AddRange(GetComponentsInChildren<Text>());
        ToolsUseful.SortList(ref _lstText, (Text t1, Text t2) =>
        {
            return string.Compare(t1.gameObject.name, t2.gameObject.name);
        });
        CombineUIToSB();
    }

    public string text
    {
        get
        {
            return _sb.ToString();
        }
        set
        {
            SetText(value);
        }
    }

    string CombineUIToSB()
    {
        // Clearing first makes the builder match the labels exactly.
        _sb.Remove(0, _sb.Length);
        for (int i = 0; i < _lstText.Count; i++)
        {
            _sb.Append(_lstText[i].text);
        }
        return _sb.ToString();
    }

    void SetText(string strContent)
    {
        _sb.Remove(0, _sb.Length);
        // Characters beyond the label count are dropped from both labels and builder: with six
        // labels, "12345678" becomes "123456".
        int nMinLen = Mathf.Min(strContent.Length, _lstText.Count);
        for (int i = 0; i < _lstText.Count; i++)
        {
            if (i < nMinLen)
            {
                _lstText[i].text = strContent.Substring(i, 1);
            }
            else
            {
                _lstText[i].text = string.Empty;
            }
        }

        _sb.Append(strContent.Substring(0, nMinLen));
    }

    void ClearContent()
    {
        for (int i = 0; i < _lstText.Count; i++)
        {
            _lstText[i].text = string.Empty;
        }
        _sb.Remove(0, _sb.Length);
    }

    void Update()
    {
        // Releasing Home appends a random digit and releasing End clears the code.
        if (Input.GetKeyUp(KeyCode.Home))
        {
            text += UnityEngine.Random.Range(0, 10).ToString();
        }
        if (Input.GetKeyUp(KeyCode.End))
        {
            text = string.Empty;
        }
    }

}
