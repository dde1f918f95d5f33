/*
 * Shows the cards one seat has played on the table. SetOutCardData copies the played values and
 * starts a 0.3 s delay. Update counts that delay down and then calls ShowOutCard, which replaces
 * any earlier clones and shifts the row according to the seat's view id. When a take-card is
 * pending, the first card's tween completion calls TakeCard() to run the take animation and set up
 * the next turn. ShowDaA, ShowGameOverCardData and TakeCard(Vector3) also add, lay out or animate
 * away the clones held in m_CardObjList.
 */
using DG.Tweening;
using DRAVOLIN;
using DRAVOLIN.DaA;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DA_SceneOutCardUI
{
    /// <summary>
    /// View chair id. Seats 1 and 2 are shifted left by the row width, and seat 0 is centered in
    /// steps.
    /// </summary>
    private short m_wChairID;

    /// <summary>
    /// Templates for end-of-game cards: the first is used for cards 0 to 10, the second for later
    /// cards.
    /// </summary>
    private GameObject[] m_EndCardItemObj = new GameObject[2];

    /// <summary>
    /// 出牌的Item
    /// </summary>
    private GameObject m_CardItemObj;

    /// <summary>
    /// Every clone currently on the table. ClearCard destroys them all.
    /// </summary>
    private List<GameObject> m_CardObjList = new List<GameObject>();
    /// <summary>
    /// 出牌的父级
    /// </summary>
    private Transform m_CardParentTrans;

    private RectTransform m_CardParentRect;

    private Vector2 m_OrgAnchPos = new Vector2();

    private Vector2 m_OrgParentAnchPos = new Vector2();

    /// <summary>
    /// Played values copied by SetOutCardData. More than 26 cards would throw an index exception.
    /// </summary>
    private byte[] m_cbTurnCardData = new byte[26];

    /// <summary>
    /// 出牌数目
    /// </summary>
    private byte m_cbTrunCardCount;

    /// <summary>
    /// Seconds left before ShowOutCard runs. A value of 0 or below means nothing is pending.
    /// </summary>
    private float m_DelayElapse = 0f;

    /// <summary>
    /// Expects at least three children under the parent: child 0 is the played-card template, and
    /// children 1 and 2 are the end-of-game templates. The template's and the parent's starting
    /// anchored positions are the origin for every later offset.
    /// </summary>
    public void Init(Transform parent, short wViewChairID)
    {
        m_wChairID = wViewChairID;
        m_CardParentTrans = parent;
        m_CardItemObj = m_CardParentTrans.GetChild(0).gameObject;
        m_EndCardItemObj[0] = m_CardParentTrans.GetChild(1).gameObject;
        m_EndCardItemObj[1] = m_CardParentTrans.GetChild(2).gameObject;

        m_CardParentRect = m_CardParentTrans.GetComponent<RectTransform>();

        m_OrgAnchPos = m_CardParentTrans.GetChild(0).GetComponent<RectTransform>().anchoredPosition;
        m_OrgParentAnchPos = m_CardParentRect.anchoredPosition;
    }

    public void SetOutCardData(byte[] cbTurnCardData, byte cbTurnCardCount)
    {
        m_cbTrunCardCount = cbTurnCardCount;   //出牌的个数

        for (byte i = 0; i < cbTurnCardCount; i++)
        {
           m_cbTurnCardData[i] = cbTurnCardData[i];//赋值每张牌
        }

        // Only the data is stored here. Display waits until Update has counted this delay down.
        m_DelayElapse = 0.3f;
    }

    /// <summary>
    /// 显示出牌
    /// </summary>
   public void ShowOutCard()
    {
        ClearCard();

        string data = "<color>玩家出牌位置:</color>";

        for (byte i = 0; i < m_cbTrunCardCount; i++)
        {
            GameObject obj = GameObject.Instantiate(m_CardItemObj);
            obj.transform.SetParent(m_CardParentTrans, false);
            obj.SetActive(true);
            var rect = obj.transform.GetComponent<RectTransform>();

            float m_Pos = 0.0f;

            m_Pos = 30.0f;

            rect.anchoredPosition = new Vector2(m_OrgAnchPos.x + m_Pos * i, m_OrgAnchPos.y);
            int index = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardIndx(m_cbTurnCardData[i]);
            obj.transform.GetComponent<Image>().overrideSprite = Define.GetCardSprite(index);

            DOTweenAnimation dots = obj.transform.GetComponent<DOTweenAnimation>();
            // The listener is attached only to the first card, and only while a take-card is
            // pending. TakeCard() therefore runs once, when that card's tween completes.
            if (i == 0 && dots.onComplete != null && Singleton<DA_SceneDataMgr>.Instance.isTakeCard)
            {
                dots.onComplete.AddListener(TakeCard);
            }

            dots.delay = 0.05f;
         
            dots.DOPlay();
            m_CardObjList.Add(obj);

            data += String.Format("data = {0} , posX = {1} order = {2} \n", m_cbTurnCardData[i], rect.anchoredPosition.x, obj.transform.GetSiblingIndex());
        }
        DRAVOLIN.Debug.Log(data);

        // Seats 1 and 2 shift left by the full row width so the row ends at the original x. For
        // example, 4 cards shift 30 × 3 = 90.
        if (m_wChairID == 1 || m_wChairID == 2)
        {
            int num = m_CardObjList.Count - 1;
            m_CardParentRect.anchoredPosition = new Vector2(m_OrgParentAnchPos.x - 30 * num, m_OrgParentAnchPos.y);
        }
        else if (m_wChairID == 0)
        {
            int xnum = 0;
            
            // For seat 0, 3 to 5 cards shift by 15 per extra card, half the 30 spacing, which
            // centers the row: 4 cards shift 45. Six or more cards shift 28 × (n − 4), so 8 cards
            // shift 112. One or two cards stay at the original position. Other seats do not move
            // the parent.
            if (m_CardObjList.Count > 2 && m_CardObjList.Count < 6)
            {
                xnum = m_CardObjList.Count - 1;
                
                m_CardParentRect.anchoredPosition = new Vector2(m_OrgParentAnchPos.x - 15 * xnum, m_OrgParentAnchPos.y);
                return;
            }
            if (m_CardObjList.Count >= 6)
            {
                xnum = m_CardObjList.Count - 4;
            }
            m_CardParentRect.anchoredPosition = new Vector2(m_OrgParentAnchPos.x - 28 * xnum, m_OrgParentAnchPos.y);
        }
    }

    /// <summary>
    /// Adds one 0.7-scale card at the template position without clearing existing clones or moving
    /// the parent.
    /// </summary>
    public void ShowDaA(byte cbCardData)
    {
        GameObject obj = GameObject.Instantiate(m_CardItemObj);
        obj.transform.SetParent(m_CardParentTrans, false);
        obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        obj.SetActive(true);
        var rect = obj.transform.GetComponent<RectTransform>();
        rect.anchoredPosition = m_OrgAnchPos;

        int index = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardIndx(cbCardData);
        obj.transform.GetComponent<Image>().overrideSprite = Define.GetCardSprite(index);
        m_CardObjList.Add(obj);
    }

    /// <summary>
    /// Counts the pending delay down each frame. ShowOutCard fires on the frame the delay first
    /// reaches zero or below, and once it has fired nothing runs until SetOutCardData starts a new
    /// delay.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (m_DelayElapse > 0)
        {
            m_DelayElapse -= deltaTime;

            if (m_DelayElapse <= 0)
            {
                ShowOutCard();
            }
        }
    }

    /// <summary>
    /// 显示牌
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <param name="cbCardCount"></param>
    public void ShowGameOverCardData(byte[] cbCardData, byte cbCardCount)
    {
        ClearCard();

        if (m_wChairID == 0)
            return;

        for (byte i = 0; i < cbCardCount; i++)
        {
            GameObject obj;
            if (i <= 10)
            {
                obj = GameObject.Instantiate(m_EndCardItemObj[0]);
            }
            else
            {
                obj = GameObject.Instantiate(m_EndCardItemObj[1]);
            }
            obj.transform.SetParent(m_CardParentTrans, false);
            obj.SetActive(true);
            var rect = obj.transform.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(m_OrgAnchPos.x + 20 * i, m_OrgAnchPos.y);
            int index = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardIndx(cbCardData[i]);
            obj.transform.GetComponent<Image>().overrideSprite = Define.GetCardSprite(index);
            obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            m_CardObjList.Add(obj);
        }

        if (m_wChairID == 1 || m_wChairID == 2)
        {
            int num = cbCardCount - 1;
            m_CardParentRect.anchoredPosition = new Vector2(m_OrgParentAnchPos.x - 20 * num, m_OrgParentAnchPos.y);
        }
    }

    /// <summary>
    /// Each card's move is staggered by 0.1 s and lasts its delay plus 0.6. The third card, for
    /// example, gets a delay of 0.2 and a time of 0.8. The value comes from m_cbTurnCardData at the
    /// same index, so the list order is expected to match the played data. After handing each
    /// object to the skill UI animation, all clones are destroyed.
    /// </summary>
    public void TakeCard(Vector3 endPos)
    {
        for (int i = 0; i < m_CardObjList.Count; i++)
        {
            float fDelay = i * 0.1f;
            float time = fDelay + 0.6f;
            var initialPos = m_CardObjList[i].GetComponent<RectTransform>().anchoredPosition;

            var b_cardData = m_cbTurnCardData[i];
            int index = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardIndx(b_cardData);
            Singleton<DA_SceneUIMgr>.Instance.SceneSkillUIMgr.PlayTakeCardMoveCardAnim(index, m_CardParentTrans, m_CardObjList[i], initialPos, endPos, time, fDelay);
        }
        ClearCard();
    }

    /// <summary>
    /// 吃牌
    /// </summary>
    public void TakeCard()
    {
        if (!Singleton<DA_SceneDataMgr>.Instance.isTakeCard)
            return;

        Singleton<DA_SceneDataMgr>.Instance.isTakeCard = false;
        short outCardUser = Singleton<DA_SceneDataMgr>.Instance.takeCardData.wOutCardUser;
        short takeCardUser = Singleton<DA_SceneDataMgr>.Instance.takeCardData.wTakeUser;
        Singleton<DA_SceneUIMgr>.Instance.PlayTakeCardAnim(outCardUser, takeCardUser);

        int meChair = DA_SceneRuntime.GetMeChairID();
        int cur = Singleton<DA_SceneDataMgr>.Instance.wCurrentUser;

        // A current user of −1 means no one is to act, so the turn setup is skipped. Otherwise the
        // server chair is converted to a view index, and that seat shows a count of 20 and clears
        // its played cards.
        if (cur != -1)
        {
            int did = DA_SceneRuntime.SwitchChairID(cur);

            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[did] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[did].ShowTimeCount(20);
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[did].ClearOutCardData();
            }

            //自己吃牌
            if (Singleton<DA_SceneDataMgr>.Instance.wCurrentUser == meChair)
            {
                //托管
                if (Singleton<DA_SceneDataMgr>.Instance.bStustee)
                {
                    Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].ShutDownTimeCount();
                    Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(SceneClockType.ChupaiTuoguan, 2, meChair);
                    return;
                }

                bool passCard = false;
                bool verdictPassCard = Singleton<DA_SceneDataMgr>.Instance.VerdictPassCard();

                // The flag passed to the play frame is true when the local player can either play
                // or take. The separate pass verdict is passed alongside it.
                if (Singleton<DA_SceneDataMgr>.Instance.VerdictOutCard() || Singleton<DA_SceneDataMgr>.Instance.VerdictTakeCard())
                {
                    passCard = true;
                }

                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, passCard, verdictPassCard);

                //控制出牌
                if (!Singleton<DA_SceneDataMgr>.Instance.IsCanOutCard())
                {
                    return;
                }

            }
        }

        // The current user is re-read here rather than using the copy taken above, while the timer
        // is given that earlier copy.
        if (Singleton<DA_SceneDataMgr>.Instance.wCurrentUser != -1)
        {
            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(SceneClockType.ChupaiDengpai, 20, cur);
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(Singleton<DA_SceneDataMgr>.Instance.wCurrentUser, AnimationType.Think_0);
        }
    }

    /// <summary>
    /// 清空
    /// </summary>
    public void ClearCard()
    {
        for (byte i = 0; i < m_CardObjList.Count; i++)
        {
            GameObject.Destroy(m_CardObjList[i]);
            m_CardObjList[i] = null;
        }

        m_CardObjList.Clear();
    }
}
