/*
 * Card model built from a server card id, with type, sprite and index looked up through
 * GDY_Define; SetNum adds a combined id.
 */
using UnityEngine;

public class Card_GDY 
{
    public int m_nId;

    public DDZCardType m_nBigType;

    public int m_Sprite;

    public int m_Index;

    public int m_Num; 

    public int m_SoleId;

    public bool m_Need = true;

    public Card_GDY(int nId)
    {
        m_nId = nId;

        m_nBigType = GDY_Define.GetBigType(nId);

        m_Sprite = GDY_Define.GetCardPath(nId);

        m_Index = GDY_Define.GetCardIndex(nId);
    }

    public void SetNum(int n)
    {
        m_Num = n;

        // Example: m_nId 33 and n 2 give (1 + 2) * 100 + 33 = 333. The result stays distinct only
        // while m_nId is below 100.
        m_SoleId = (1 + m_Num) * 100 + m_nId;
    }
}
