/*
 * Layout values for hand cards, including the selected-card raise offset.
 */
using UnityEngine;

public class GDY_CardDef
{
    public static float CARD_TARGET_Y = 0;
    /// 每张牌向上移动的间隔
    public const int CARD_SELECT_GAP = 30;
}
