/*
 * Drives the local player's hand on screen: pointer handlers on each child card let the player
 * press, drag across and release to pick cards, and a picked card is shown by raising it 30 units.
 * A press records the start x and grays that card. Each enter while held grays every card between
 * the two x positions. Release runs an auto-pick that may narrow the gray set to a straight or a
 * run, then toggles every gray card between raised and lowered. Raised cards decide whether the
 * play button is enabled, and playing them removes them from the GDY_Data hand before the rest is
 * lowered and laid out again through SortCard.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GDY_UI_Card_My : MonoBehaviour
{
    /// <summary>
    /// True between a press on a card and its release; OnEnterCard extends the gray range only
    /// while it is set.
    /// </summary>
    public bool m_blCardDown;
    /// <summary>
    /// Anchored x of the pressed card, the fixed end of the drag range.
    /// </summary>
    float m_fCardDownX;
    float m_fCardEnterX;

    public void CardALLActionComplete()
    {
        // Binds the handlers to the children present now, so cards added later get no handlers
        // until this runs again.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject objCard = gameObject.transform.GetChild(i).gameObject;
            EventTriggerListener.Get(objCard).onDown = OnDownCard;
            EventTriggerListener.Get(objCard).onEnter = OnEnterCard;
            EventTriggerListener.Get(objCard).onUp = OnUpCard;

        }
    }
    /// <summary>
    /// Removes the three handlers from each child, so presses, drags and releases on the hand do
    /// nothing until CardALLActionComplete runs again.
    /// </summary>
    public void CardALLActionNull()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject objCard = gameObject.transform.GetChild(i).gameObject;
            EventTriggerListener.Get(objCard).onDown = null;
            EventTriggerListener.Get(objCard).onEnter = null;
            EventTriggerListener.Get(objCard).onUp = null;

        }
    }

    /// <summary>
    /// Returns false without sending or changing anything when the list is null or empty; otherwise
    /// plays the cards and returns true.
    /// </summary>
    public bool OutCard(List<GameObject> listSelectCards, bool bSend = true)
    {
        if (listSelectCards == null || listSelectCards.Count == 0)
        {
            return false;
        }
        OutCardData(listSelectCards, bSend);
        return true;
    }

    /// <summary>
    /// The steps run in a fixed order: the optional send, removal from the hand data, handing the
    /// same GameObjects to the card module, then lowering and laying out what remains. With bSend
    /// false the hand is updated and no packet is sent.
    /// </summary>
    public void OutCardData(List<GameObject> listSelectCards, bool bSend = true)
    {
        if (bSend)
        {
            Sing_SK<GDY_Packet>.Instance.Send_Card(listSelectCards);
        }
        //列表中删除相应控件
        Sing_SK<GDY_Data>.Instance.RemoveMyCard(listSelectCards);
        GDY_UI_Main.Instance.m_cardMoudle.AddMyCards(listSelectCards);
        SetAllCardBottomPos();
    }
    public void ResetCardsPosition()
    {
        // Passes the whole data hand and this transform to SortCard; every selection and play path
        // ends here.
        GDY_UI_Main.Instance.SortCard(Sing_SK<GDY_Data>.Instance.m_MyCardList, Sing_SK<GDY_Data>.Instance.m_MyCardList.Count, gameObject.transform, true);

    }

    /// <summary>
    /// The pressed card is grayed at once, so a tap with no drag still leaves a one-card gray set
    /// for release to toggle.
    /// </summary>
    void OnDownCard(GameObject go)
    {
        m_blCardDown = true;
        GDY_Define.SetGray(m_blCardDown, go);
        m_fCardDownX = go.GetComponent<RectTransform>().anchoredPosition.x;
    }

    void OnUpCard(GameObject go)
    {
        // Cleared first so that enter events after release no longer gray cards.
        m_blCardDown = false;

        //选中
        ChoiceCardContorl();

        //反转
        GameObject obj;
        // Every card still gray after the auto-pick is toggled and ungrayed: dragging over three
        // lowered cards raises all three, and dragging over them again lowers them.
        List<GameObject> listChoiceCard = Sing_SK<GDY_Data>.Instance.FindCardListByGray();
        for (int i = 0; i < listChoiceCard.Count; i++)
        {
            obj = listChoiceCard[i];
            GDY_Define.SetGray(false, obj);
            ReverseSelectOne(obj);
        }

        //是否显示出牌按钮
        IsShowOutCard();

        // The argument is not used; ResetChoice only lays the hand out again.
        ResetChoice(go);
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Card_Click);
    }

    public void ResetChoice(GameObject btn)
    {
        ResetCardsPosition();
    }

    /// <summary>
    /// With no raised cards, play is disabled. With no cards on the table, any set GetCardType
    /// accepts can be played. Otherwise CanOutCard must accept the raised cards against the table
    /// cards.
    /// </summary>
    public void IsShowOutCard()
    {
        List<GameObject> listChoiceCard = Sing_SK<GDY_Data>.Instance.FindCardListByUp();
        if (listChoiceCard == null || listChoiceCard.Count == 0)
        {
            GDY_UI_Main.Instance.m_bottonModule.EnabledOutCard(false);
            return;
        }

        //当前牌
        List<Card_GDY> listCurrCard = Sing_SK<GDY_Data>.Instance.GetOutListData();
        //选中牌
        List<Card_GDY> listChoiceCardTmp = GDY_Define.GetCardList(listChoiceCard);

        //如果上手牌是空，则选中的牌只要不是空，就可以出牌
        if (listCurrCard == null || listCurrCard.Count == 0)
        {
            if (Sing_SK<GDY_Logic>.Instance.GetCardType(listChoiceCardTmp) == EGDYCardKind.GDYCardKind_Error)
            {
                GDY_UI_Main.Instance.m_bottonModule.EnabledOutCard(false);
            }
            else
            {
                GDY_UI_Main.Instance.m_bottonModule.EnabledOutCard(true);
            }
        }
        else
        {
            bool blCanOutCard = Sing_SK<GDY_Logic>.Instance.CanOutCard(listChoiceCardTmp, listCurrCard);
            if (blCanOutCard == true)
            {
                GDY_UI_Main.Instance.m_bottonModule.EnabledOutCard(true);
            }
            else
            {
                GDY_UI_Main.Instance.m_bottonModule.EnabledOutCard(false);
            }
        }
    }

    /// <summary>
    /// 托管或结算后的,牌落下位置
    /// </summary>
    public void SetAllCardBottomPos()
    {
        // Clears raised state in the data before the layout, so no card stays lifted.
        Sing_SK<GDY_Data>.Instance.SetAllCardDown();

        ResetCardsPosition();
    }

    /// <summary>
    /// Removes the child card objects, clears the drag state and empties the data hand.
    /// </summary>
    public void Reset()
    {
        GlobalLobby.RemoveAllChild(gameObject);
        m_blCardDown = false;
        m_fCardDownX = 0;
        m_fCardEnterX = 0;
        Sing_SK<GDY_Data>.Instance.ClearMyCard();
    }

    /// <summary>
    /// Stores the trustee flag in the shared data and shows or hides the cancel icon to match.
    /// </summary>
    public void SetTrustee(bool blTrustee)
    {
        Sing_SK<GDY_Data>.Instance.m_bTurstee = blTrustee;
        GDY_UI_Main.Instance.m_cardMoudle.ShowCancelTrusteeIcon(blTrustee);
    }

    #region 选中和反转
    void OnEnterCard(GameObject go)
    {
        // Hover with no card pressed is ignored.
        if (m_blCardDown)
        {
            m_fCardEnterX = go.GetComponent<RectTransform>().anchoredPosition.x;
            float fx = 0;
            GameObject obj = go;
            // Each enter rebuilds the range from scratch. Every card is ungrayed, then the cards
            // whose x lies between the press x and this card's x, inclusive, are grayed. For
            // example, a press at 300 and an enter at 120 grays the cards from 120 to 300, and
            // moving back to 240 shrinks the range to 240 to 300.
            if (m_fCardDownX >= m_fCardEnterX)
            {
                for (int i = 0; i < Sing_SK<GDY_Data>.Instance.m_MyCardList.Count; i++)
                {
                    obj = Sing_SK<GDY_Data>.Instance.m_MyCardList[i].gameObject;
                    //先全部恢复
                    GDY_Define.SetGray(false, obj);
                    fx = obj.GetComponent<RectTransform>().anchoredPosition.x;
                    if (fx >= m_fCardEnterX && fx <= m_fCardDownX)
                    {
                        GDY_Define.SetGray(m_blCardDown, obj);
                    }
                }
            }
            else if (m_fCardDownX < m_fCardEnterX)
            {
                // Runs the same pass for a drag to the right, with the range bounds swapped.
                for (int i = 0; i < Sing_SK<GDY_Data>.Instance.m_MyCardList.Count; i++)
                {
                    obj = Sing_SK<GDY_Data>.Instance.m_MyCardList[i].gameObject;
                    GDY_Define.SetGray(false, obj);
                    fx = obj.GetComponent<RectTransform>().anchoredPosition.x;
                    if (fx <= m_fCardEnterX && fx >= m_fCardDownX)
                    {
                        GDY_Define.SetGray(m_blCardDown, obj);
                    }
                }
            }
        }
    }


    void ReverseSelectOne(GameObject go)
    {
        // m_blUp must stay in step with the 30-unit offset, because ResetCardGray reads the flag
        // to undo the lift.
        if (go.GetComponent<CardList_GDY>().m_blUp)
        {
            //恢复
            go.GetComponent<CardList_GDY>().m_blUp = false;
            go.GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 30);
        }
        else
        {
            go.GetComponent<CardList_GDY>().m_blUp = true;
            // Subtracting a negative offset moves the card up 30.
            go.GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, -30);
        }
    }
    #endregion

    #region 牌的选中方法
    /// <summary>
    /// 选牌
    /// </summary>
    void ChoiceCardContorl()
    {

        // Auto-pick looks among the gray cards for a straight, consecutive triples or consecutive
        // pairs, and on a hit leaves only those cards gray.
        List<Card_GDY> listCardDown = new List<Card_GDY>();
        List<Card_GDY> listKingCard = new List<Card_GDY>();

        for (int i = 0; i < Sing_SK<GDY_Data>.Instance.m_MyCardList.Count; i++)
        {
            GameObject obj = Sing_SK<GDY_Data>.Instance.m_MyCardList[i];
            CardList_GDY card = obj.GetComponent<CardList_GDY>();
            bool g = GDY_Define.IsGray(obj);
            // If any card is already raised, auto-pick is skipped and the raw drag range is
            // toggled.
            if (card.m_blUp == true)
            {
                return;
            }
            if (g == true)
            {
                // Cards matching m_Index_L1 or m_Index_L2 are kept apart and take part only as
                // fillers in ChoiceKind.
                if ((card.m_cardInfo.m_Index == GDY_Define.m_Index_L1) || (card.m_cardInfo.m_Index == GDY_Define.m_Index_L2))
                {
                    listKingCard.Add(card.m_cardInfo);
                }
                else if (card.m_cardInfo.m_Index == GDY_Define.m_Index_2)
                {
                    // The 2 is left out of the auto-pick lists, so it never extends a straight or
                    // run found here.
                    continue;
                }
                else
                {
                    listCardDown.Add(card.m_cardInfo);
                }
            }
        }
        // Auto-pick needs at least four non-joker, non-2 cards in the drag; smaller drags keep
        // exactly the cards the player swept over.
        if (listCardDown.Count < 4) return;
        // Tries first without fillers; only if that fails are one or two of the listKingCard cards
        // used.
        if (ChoiceCard(listCardDown, new List<Card_GDY>())) return;
        if (listKingCard.Count == 1 || listKingCard.Count == 2)
        {
            ChoiceKind(listCardDown, listKingCard, listKingCard.Count);
        }
    }

    bool ChoiceKind(List<Card_GDY> list, List<Card_GDY> kingList, int count)
    {
        if (count == 0) return false;
        for (int i = 2; i <= 13; i++)
        {
            List<Card_GDY> newList = new List<Card_GDY>(list.ToArray());
            newList.Add(new Card_GDY(i));
            if (count > 1)
            {
                ChoiceKind(newList, kingList, count - 1);
            }
            else if (ChoiceCard(newList, kingList))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Splits the distinct values by how many copies are held, then checks in priority order: five
    /// or more consecutive values, three or more consecutive values held three times, and three or
    /// more held twice. The first hit grays those cards plus kindList and returns true.
    /// </summary>
    bool ChoiceCard(List<Card_GDY> list, List<Card_GDY> kindList)
    {
        List<CardMap_GDY> map = GDY_Define.ListToMap(list);
        List<int> all = new List<int>();
        List<int> two = new List<int>();
        List<int> three = new List<int>();
        //转换
        for (int i = 0; i < map.Count; i++)
        {
            CardMap_GDY m = map[i];
            all.Add(m.index);
            if (m.count >= 3)
            {
                three.Add(m.index);
            }
            if (m.count >= 2)
            {
                two.Add(m.index);
            }
        }
        //找顺子
        List<int> line = FindLine(all, 5);
        List<Card_GDY> choice;
        if (line.Count >= 5)
        {
            // Takes one card per value of the straight; the triple and pair runs below take 3 and
            // 2 copies.
            choice = FindMap(map, line, 1);
            ResetCardGray(choice, kindList);
            return true;
        }
        //找飞机
        line = FindLine(three, 3);
        if (line.Count >= 3)
        {
            choice = FindMap(map, line, 3);
            ResetCardGray(choice, kindList);
            return true;
        }
        //找木桩
        line = FindLine(two, 3);
        if (line.Count >= 3)
        {
            choice = FindMap(map, line, 2);
            ResetCardGray(choice, kindList);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Expects the list in descending order, since a step counts only when list[i] is one more than
    /// list[i+1]. Returns the first run at least limitNum long, or else the last run reached, so
    /// callers must check the length. For [9,8,7,5,4,3,2,1] with limit 5, the run 9,8,7 breaks at 5
    /// and is cleared, and 5,4,3,2,1 is returned. A one-value list returns empty.
    /// </summary>
    List<int> FindLine(List<int> list, int limitNum)
    {
        List<int> line = new List<int>();
        for (int i = 0; i < list.Count - 1; i++)
        {
            if (line.Count == 0)
            {
                line.Add(list[i]);
            }
            if (list[i] == list[i + 1] + 1)
            {
                line.Add(list[i + 1]);
            }
            else
            {
                if (line.Count < limitNum)
                {
                    line.Clear();
                    continue;
                }
                else
                {
                    break;
                }
            }
        }
        return line;
    }

    List<Card_GDY> FindMap(List<CardMap_GDY> map, List<int> list, int count)
    {
        List<Card_GDY> choice = new List<Card_GDY>();
        // Returns an empty list on empty input or when count is above 3.
        if (map == null || map.Count == 0 || list == null || list.Count == 0 || count > 3) return choice;
        foreach (var l in list)
        {
            foreach (var m in map)
            {
                if (m.index == l)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Takes the first count cards of the value; callers pass a count no larger
                        // than the copy count they filtered on.
                        choice.Add(m.cardlist[i]);
                    }
                    break;
                }
            }
        }
        return choice;
    }

    /// <summary>
    /// Lowers any raised card, clears every m_blUp and leaves exactly the chosen and filler cards
    /// gray; OnUpCard then raises them.
    /// </summary>
    void ResetCardGray(List<Card_GDY> list, List<Card_GDY> kindList)
    {
        for (int i = 0; i < Sing_SK<GDY_Data>.Instance.m_MyCardList.Count; i++)
        {
            GameObject obj = Sing_SK<GDY_Data>.Instance.m_MyCardList[i];
            CardList_GDY card = obj.GetComponent<CardList_GDY>();
            //遍历所有牌，然后显示手牌效果
            if (card.m_blUp == true)
            {
                obj.GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 30);
            }
            card.m_blUp = false;

            if (list.IndexOf(card.m_cardInfo) >= 0 || kindList.IndexOf(card.m_cardInfo) >= 0)
            {
                GDY_Define.SetGray(true, obj);
            }
            else
            {
                GDY_Define.SetGray(false, obj);
            }
        }
        Debug.Log("=======拖动选中，如果向上则往下移，======" + Time.time);
    }


    #endregion
}
