using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


/// <summary>
/// Card area: the local hand, cards played onto the desk by every seat, the trustee (auto-play)
/// button and the "can't beat" icon.
/// </summary>
public class GDY_UI_Card : MonoBehaviour
{
    [HideInInspector]
    public GDY_UI_Card_My m_bottomCards;
    //自己的牌
    public Transform m_Parent;
    //出牌的牌
    Transform m_OutCardPanel;
    GameObject m_Icon_NotBigCard;//是否要不起图标
    GameObject m_Icon_CancelTrustee;//显示取消托管的按钮
    int m_StartIndex;


    #region 原始数据
    GameObject m_AddCard;
    public GameObject m_Card;
    Transform m_CardPos;


    void Awake()
    {
        m_Parent = transform.FindChild("BottomCard/BottomCards");
        m_bottomCards = m_Parent.gameObject.AddComponent<GDY_UI_Card_My>();

        m_OutCardPanel = transform.FindChild("BottomOutCards");
        m_Icon_CancelTrustee = transform.FindChild("Hosting").gameObject;
        m_Icon_NotBigCard = transform.FindChild("DontCard").gameObject;
        GameObject btn = m_Icon_CancelTrustee.transform.FindChild("Button").gameObject;
        EventTriggerListener.Get(btn).onClick = OnClickCancelHosting;

        m_Icon_NotBigCard.SetActive(false);
        m_Icon_CancelTrustee.SetActive(false);

        // m_Card is the hidden template that every card object is cloned from.
        m_Card = transform.FindChild("Card").gameObject;
        m_Card.SetActive(false);
        m_CardPos = transform.FindChild("Pos_Card");
    }

    //创建底牌
    public void CreateBreakLineMyCard()
    {
        Sing_SK<GDY_Data>.Instance.ClearMyCard();
        for (int i = 0; i < Sing_SK<GDY_Data>.Instance.m_MyStartData.Count; i++)
        {
            int cardId = Sing_SK<GDY_Data>.Instance.m_MyStartData[i];
            CreatCardByID(cardId);
        }
        CardALLActionComplete();
    }
    public void CreatCardByID(int id)
    {
        GameObject go = Instantiate(m_Card) as GameObject;
        go.transform.SetParent(m_Parent, false);
        go.name = "Card_" + id;
        go.SetActive(true);
        CardList_GDY cardList = go.AddComponent<CardList_GDY>();
        cardList.m_cardInfo = new Card_GDY(id);
        int all = Sing_SK<GDY_Data>.Instance.m_MyStartData.Count;
        // The index is the number of cards already added and the total is the full start hand, so
        // card n of 13 gets slot n.
        Vector3 v3 = GDY_UI_Main.Instance.GetBottomCardPos(Sing_SK<GDY_Data>.Instance.m_MyCardList.Count, all, GDY_Define.m_EndCardScal);
        go.GetComponent<Image>().overrideSprite = GDY_Prefab.Instance.FindCard(cardList.m_cardInfo.m_Sprite);
        go.transform.localScale = new Vector3(GDY_Define.m_EndCardScal, GDY_Define.m_EndCardScal, GDY_Define.m_EndCardScal);
        go.transform.localPosition = v3;
        Sing_SK<GDY_Data>.Instance.AddMyCard(go);
    }


    void CardALLActionComplete()
    {
        m_bottomCards.CardALLActionComplete();
        GDY_UI_Main.Instance.SortCard(Sing_SK<GDY_Data>.Instance.m_MyCardList, Sing_SK<GDY_Data>.Instance.m_MyCardList.Count, m_Parent);
    }


    // 要不起消失
    public void ClearCardObj()
    {
        Define.DeleteChild(m_OutCardPanel);
    }

    //我的牌局
    public void AddMyCards(List<GameObject> list)
    {
        int mySitID = Player.Instance.nSeatID;
        List<GameObject> listObjCache = new List<GameObject>();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].transform.SetParent(m_OutCardPanel, false);
            Vector3 v3 = GDY_UI_Main.Instance.GetSendCardPos(mySitID, i, list.Count);
            list[i].transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            Define.Play_SendCard(list[i], v3);

            EventTriggerListener.Get(list[i]).onDown = null;
            EventTriggerListener.Get(list[i]).onEnter = null;
            EventTriggerListener.Get(list[i]).onUp = null;

            GDY_Define.SetGray(false, list[i]);
            listObjCache.Add(list[i]);
        }
        Sing_SK<GDY_Data>.Instance.AddDeskCard(mySitID, list);
    }
    //其他玩家出牌

    public void AddOtherCards(int sitID, CMD_S_OutCard_GDY outCard)
    {
        byte[] cbCardData = outCard.m_OutCardData;
        int outCardCount = outCard.m_OutCardCount;
        List<GameObject> listObjCache = new List<GameObject>();
        {
            //创建牌 发牌飘走
            for (int i = 0; i < outCardCount; i++)
            {
                GameObject card = Instantiate(m_Card) as GameObject;
                card.transform.SetParent(m_OutCardPanel, false);
                card.transform.localPosition = GDY_UI_Main.Instance.GetOtherPos(sitID);
                CardList_GDY list = card.AddComponent<CardList_GDY>();
                list.m_cardInfo = new Card_GDY(cbCardData[i]);
                card.GetComponent<Image>().overrideSprite = GDY_Prefab.Instance.FindCard(list.m_cardInfo.m_Sprite);
                card.SetActive(true);
                Vector3 v3 = GDY_UI_Main.Instance.GetSendCardPos(sitID, i, outCardCount);
                card.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                Define.Play_SendCard(card, v3);
                listObjCache.Add(card);
            }
        }
        Sing_SK<GDY_Data>.Instance.AddDeskCard(sitID, listObjCache);
        List<Card_GDY> listcardInfo = GDY_Define.GetCardList(listObjCache);
        byte cardType = (byte)Sing_SK<GDY_Logic>.Instance.GetCardType(listcardInfo);
        //停牌音效
        GDY_Sound.Instance.PlaySoundBomb(cardType);
        //出牌音效
        bool isBreakRule = Sing_SK<GDY_Data>.Instance.IsYaPai(sitID);
        tagUserInfoHead info = Sing_SK<GDY_Data>.Instance.GetOtherData(sitID);
        if (info != null)
        {
            GDY_Sound.Instance.PlaySoundCard(info.cbGender, cardType, cbCardData, isBreakRule);
            //剩余一张牌
            if (outCard.m_AllUserCardCount[sitID] == 1 && !Sing_SK<GDY_Data>.Instance.m_SoundOne[sitID])
            {
                Sing_SK<GDY_Data>.Instance.m_SoundOne[sitID] = true;
                GDY_Sound.Instance.PlaySexSound(SoundTypeGDY.Sound_OneCard, info.cbGender);
                GDY_UI_Main.Instance.m_centerModule.ShowOtherWarm(sitID, true);
            }
        }
        //出牌特效
        GDY_UI_Main.Instance.PlayCardEffect(sitID, cardType, outCardCount);
    }
    /// <summary>
    /// Lays out desk cards with no animation. Seats outside the valid range are ignored. When count
    /// is less than bytes.Length, only the first count cards are created and added to the desk
    /// data.
    /// </summary>
    public void AddDeskCards(int sitID, byte[] bytes, int count, Transform parent = null, bool bRecord = true)
    {
        if (sitID < 0 || sitID >= GDY_Define.m_MaxUserCount)
        {
            return;
        }
        float rY = 0.8f;
        List<GameObject> listObjCache = new List<GameObject>();
        for (int i = 0; i < bytes.Length; i++)
        {
            if (i >= count)
            {
                break;
            }
            GameObject card = Instantiate(m_Card) as GameObject;
            if (parent == null)
            {
                card.transform.SetParent(m_OutCardPanel, false);
                card.SetActive(true);
                card.transform.localScale = new Vector3(rY, rY, rY);
                card.transform.localPosition = GDY_UI_Main.Instance.GetSendCardPos(sitID, i, count);
            }
            else
            {
                card.transform.SetParent(parent, false);
                card.SetActive(true);
                card.transform.localScale = new Vector3(rY, rY, rY);
                card.transform.localPosition = GDY_UI_Main.Instance.GetSendCardPos(sitID, i, count);
            }
            CardList_GDY list = card.AddComponent<CardList_GDY>();
            list.m_cardInfo = new Card_GDY(bytes[i]);
            card.GetComponent<Image>().overrideSprite = GDY_Prefab.Instance.FindCard(list.m_cardInfo.m_Sprite);
            listObjCache.Add(card);
        }
        if (bRecord)
        {
            Sing_SK<GDY_Data>.Instance.AddDeskCard(sitID, listObjCache);
        }
    }

    /// <summary>
    /// The auto-play waits 1 s. m_bDelay is set during the wait so EndSendTime does not start a
    /// second auto-play.
    /// </summary>
    public void BottomOutCardOrNoCard()
    {
        if (Sing_SK<GDY_Data>.Instance.m_State != SceneType_GDY.Play)
        {
            return;
        }
        Sing_SK<GDY_Data>.Instance.m_bDelay = true;
        StartCoroutine(DelayBottomOutCardOrNoCard(1.0f));
        GDY_UI_Main.Instance.bBreakEnter = false;
    }

    IEnumerator DelayBottomOutCardOrNoCard(float time)
    {
        yield return new WaitForSeconds(time);
        Sing_SK<GDY_Data>.Instance.m_bDelay = false;
        //发提示命令
        List<Card_GDY> deskCard = Sing_SK<GDY_Data>.Instance.GetOutListData();
        List<Card_GDY> myCard = Sing_SK<GDY_Data>.Instance.GetMyCardData();
        Sing_SK<GDY_Data>.Instance.FirstNotice = true;
        List<Card_GDY> list = Sing_SK<GDY_Data>.Instance.FindCurNotice(myCard, deskCard);
        List<GameObject> listSelectCards = Sing_SK<GDY_Data>.Instance.GetNoticeObjList(list);
        // On an empty desk the hint result is always played, since passing is not allowed. On a
        // non-empty desk with no beating hint, the player passes.
        if (deskCard == null || deskCard.Count == 0)
        {
            m_bottomCards.OutCard(listSelectCards);
        }
        else
        {
            if (list != null&&list.Count>0)
            {
                m_bottomCards.OutCard(listSelectCards);
            }
            else
            {
                MyNotSend();
            }
        }
    }


    public void BottomOutCard()
    {
        if (Sing_SK<GDY_Data>.Instance.m_State != SceneType_GDY.Play)
        {
            return;
        }
        // Play the raised cards. If OutCard rejects them, the turn stays open and the panel stays
        // shown.
        List<GameObject> listSelectCards = Sing_SK<GDY_Data>.Instance.FindCardListByUp();
        bool bOut = m_bottomCards.OutCard(listSelectCards);
        if (!bOut)
        {
            return;
        }
        Sing_SK<GDY_Data>.Instance.m_OutCardUser = Player.Instance.nSeatID;
        GDY_UI_Main.Instance.m_bottonModule.CloseSendPanel();
    }
    //游戏开始
    public void GamePlay(byte[] cardData, int cardCount, float time = 0)
    {
        // Resets the hint cycle for the new deal. The hand is cleared after the start data is
        // stored, so the old cards are not mixed into the new hand.
        Sing_SK<GDY_Data>.Instance.FirstNotice = true;
        GDY_UI_Main.Instance.m_centerModule.ShowAllNumObj(true);
        GDY_UI_Main.Instance.m_centerModule.ShowAllReady(false);
        GDY_UI_Main.Instance.m_centerModule.HideAllTime();
        GDY_UI_Main.Instance.m_centerModule.hideWaitPlayer();
        GDY_UI_Main.Instance.UpdateFloorGold(Sing_SK<GDY_Data>.Instance.m_BaseScore);
        GDY_UI_Main.Instance.m_bottonModule.SetChangeBtn(false);

        Sing_SK<GDY_Data>.Instance.AddStartData(cardData, cardCount);
        Sing_SK<GDY_Data>.Instance.ClearMyCard();
        GDY_UI_Main.Instance.CloseWinDialogPanel();

        m_StartIndex = 0;
        string str = "开始发牌 time = " + time;
        Debug.Log(str);
        RoomResolveData.Instance.RecordMsg(str);
    }

    public void Reset()
    {
        Sing_SK<GDY_Data>.Instance.ClearAllDeskCard();
        if (m_bottomCards != null)
        {
            m_bottomCards.Reset();
        }
        m_StartIndex = 0;
    }

    public void Prompt()
    {
        List<Card_GDY> deskCard = Sing_SK<GDY_Data>.Instance.GetOutListData();
        List<Card_GDY> myCard = Sing_SK<GDY_Data>.Instance.GetMyCardData();
        List<Card_GDY> list = Sing_SK<GDY_Data>.Instance.FindCurNotice(myCard, deskCard);
        if (list == null || list.Count == 0)
        {
            Debug.Log("==================================提示找不到牌================================================");
        }
        else
        {
            m_bottomCards.SetAllCardBottomPos();
            Sing_SK<GDY_Data>.Instance.ResetCardNotice(list);
            m_bottomCards.IsShowOutCard();

            // Each hint press moves NoticeIndex on, so pressing again can suggest another option.
            Sing_SK<GDY_Data>.Instance.NoticeIndex++;
        }
    }

    public void NoCard()
    {
        MyNotSend();
        GDY_UI_Main.Instance.m_bottonModule.CloseSendPanel();
    }


    public void MyNotSend()
    {
        m_bottomCards.SetAllCardBottomPos();
        Sing_SK<GDY_Packet>.Instance.Send_PassCard();
        GDY_UI_Main.Instance.m_centerModule.ShowMyNoOut();
    }




    //显示自动取消托管的按钮
    public void ShowCancelTrusteeIcon(bool bShow)
    {
        m_Icon_CancelTrustee.SetActive(bShow);
    }
    void OnClickCancelHosting(GameObject go)//取消托管
    {
        GDY_UI_Main.Instance.m_cardMoudle.m_bottomCards.SetTrustee(false);
        GDY_UI_Main.Instance.SetTrusteeMask(false);
    }

    public void hideDontCard()
    {
        if (m_Icon_NotBigCard != null)
        {
            m_Icon_NotBigCard.SetActive(false);
        }
        GDY_UI_Main.Instance.m_bottonModule.EnabledPrompt();
    }

    public void showDontCard()
    {
        m_Icon_NotBigCard.SetActive(true);
    }
    private void HideNotBig()
    {
        CancelInvoke("HideNotBig");
        m_Icon_NotBigCard.SetActive(false);
    }

    #endregion
}
