/*
 * Component that ties a hand card GameObject to its Card_GDY and its raised state.
 */
using UnityEngine;

public class CardList_GDY : MonoBehaviour 
{
    public bool m_blUp;

    public Card_GDY m_cardInfo;

    public bool m_Self = true;
}
