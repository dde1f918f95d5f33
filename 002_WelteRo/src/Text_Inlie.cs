// Text_Inlie: a Text that may hold inline sprites written as <quad name=NAME size=N width=W />;
// each tag is listed with its place so the sibling SpriteGraphic can draw the sprite there.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Text_Inlie : Text
{
    private static readonly Regex QuadTag = new Regex(@"<quad name=(.+?) size=(\d+) width=(\d+) */>", RegexOptions.Singleline);

    public List<SpriteTagInfor> listTagInfor = new List<SpriteTagInfor>();

    public override string text
    {
        get { return base.text; }
        set
        {
            base.text = value;
            ParseTags(value);
        }
    }

    private void ParseTags(string str)
    {
        listTagInfor.Clear();
        if (string.IsNullOrEmpty(str)) return;
        foreach (Match m in QuadTag.Matches(str))
        {
            float size = float.Parse(m.Groups[2].Value);
            SpriteTagInfor tag = new SpriteTagInfor();
            tag.name = m.Groups[1].Value;
            tag.index = m.Index;
            tag.size = new Vector2(size * float.Parse(m.Groups[3].Value), size);
            listTagInfor.Add(tag);
        }
    }
}
