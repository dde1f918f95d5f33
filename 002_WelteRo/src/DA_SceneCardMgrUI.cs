/*
 * Shows the local player's hand as a row of card items and handles selecting and raising cards by
 * press and drag. Card values live in the 26-slot m_CardItemArray with m_cbCardCount valid
 * entries, and m_HandCardList holds one DA_SceneHandCardUI per card. List index i and array index
 * i are kept as the same card. SetCardData fills the array, and DrawCardControl then creates any
 * missing items, paints them from the array and lays them out through UpdateCardPos. Each card
 * forwards its pointer events here in the order OnDownCard, OnEnterCard, OnUpCard. A drag grays a
 * range of cards, and the release toggles their raised state.
 */
using DG.Tweening;
using DRAVOLIN.DaA;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DA_SceneCardMgrUI
{
    /// <summary>
    /// 玩家牌
    /// </summary>
    private byte m_cbCardCount;

    /// <summary>
    /// 手牌Item
    /// </summary>
    private GameObject m_CardItemHandle;

    /// <summary>
    /// 手牌列表
    /// </summary>
    private List<DA_SceneHandCardUI> m_HandCardList = new List<DA_SceneHandCardUI>();

    /// <summary>
    /// 选择的牌
    /// </summary>
    private List<DA_SceneHandCardUI> m_SelectCardList = new List<DA_SceneHandCardUI>();

    /// <summary>
    /// 提起的牌
    /// </summary>
    private List<byte> m_PopCardList = new List<byte>();

    /// <summary>
    /// 用于发牌的牌数组
    /// </summary>
    private byte[] m_CardItemArray = new byte[26];

    private Transform m_ParentTrans;

    private RectTransform m_ParentRectTrans;

    private Vector2 m_OrgParentRectPos;

    /// <summary>
    /// Template card under the hand parent. Every new item is cloned from it, and UpdateCardPos
    /// measures card positions from its anchored position.
    /// </summary>
    private RectTransform m_OrgCardItemRectTrans;

    /// <summary>
    /// 牌是否点击
    /// </summary>
    private bool m_bCardDown = false;

    /// <summary>
    /// Anchored x of the pressed card and of the card the pointer last entered. Cards whose x lies
    /// between these two values form the drag selection.
    /// </summary>
    private float m_DownPosX = 0.0f;
    private float m_EnterPosX = 0.0f;

    /// <summary>
    /// 最后一张牌
    /// </summary>
    private byte m_bLastCard;

    /// <summary>
    /// 扇牌特效
    /// </summary>
    private GameObject m_FanCardEftObj;

    public List<DA_SceneHandCardUI> HandCardList
    {
        get
        {
            return m_HandCardList;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // The hand parent is child 10 of the main UI's base transform, and its first child is the
        // card template. Its starting anchored position is stored so that UpdateCardPos can shift
        // the parent relative to a fixed origin.
        m_ParentTrans = Singleton<DA_SceneUIMgr>.Instance.GameMainUI.BaseTrans.GetChild(10);

        m_ParentRectTrans = m_ParentTrans.GetComponent<RectTransform>();
        m_OrgParentRectPos = m_ParentRectTrans.anchoredPosition;

        m_OrgCardItemRectTrans = m_ParentTrans.GetChild(0).GetComponent<RectTransform>();

        m_CardItemHandle = m_OrgCardItemRectTrans.gameObject;

        // This call runs after m_CardItemHandle is set, so DrawCardControl skips its lazy-init
        // branch and goes on to draw.
        DrawCardControl();
    }

    /// <summary>
    /// 开始画牌
    /// </summary>
    /// <returns></returns>
    public bool DrawCardControl()
    {
        if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI == null)
            return false;

        if (m_CardItemHandle == null)
        {
            Debug.Log("画牌初始化");
            Init();
            return true;
        }
        Debug.Log("开始画牌: " + m_cbCardCount + " HandListCount: " + m_HandCardList.Count );
        //创建扑克牌

        if (m_cbCardCount > 0 && m_cbCardCount > m_HandCardList.Count)
        {
            var n = m_HandCardList.Count;

            for (int i= n; i < m_cbCardCount; i++)
            {
                DA_SceneHandCardUI mHandCard = new DA_SceneHandCardUI();
                mHandCard.Init(m_CardItemHandle, m_ParentTrans);
                // A value of 0 makes SetCardImage return early, so the new item keeps the template
                // sprite until the loop below paints it.
                mHandCard.SetCardImage(0);

                m_HandCardList.Add(mHandCard);
            }
            // Every index up to the count is repainted, not only the new items, so each item's
            // CardValue and sprite match the array slot at the same index.
            for (int i = 0; i < m_cbCardCount; i++)
            {
                m_HandCardList[i].SetCardImage(m_CardItemArray[i]);
            }
            UpdateCardPos();
            Debug.Log(string.Format("发完的牌: {0}----{1}", m_cbCardCount, m_HandCardList.Count));
        }

        return true;
    }

    /// <summary>
    /// 进入手牌区域
    /// </summary>
    /// <param name="handle"></param>
    public void OnEnterCard(DA_SceneHandCardUI handle)
    {
        if (m_bCardDown)
        {
            m_EnterPosX = handle.RectTrans.anchoredPosition.x;

            float m_NowX = 0.0f;

            if (m_DownPosX >= m_EnterPosX)
            {
                for (int i = 0; i < m_HandCardList.Count; i++)
                {
                    m_HandCardList[i].SetCardColor(false);
                    m_HandCardList[i].bSelect = false;

                    m_NowX = m_HandCardList[i].RectTrans.anchoredPosition.x;
                    if (m_NowX >= m_EnterPosX && m_NowX <= m_DownPosX)
                    {
                        m_HandCardList[i].SetCardColor(true);
                        m_HandCardList[i].bSelect = true;
                    }
                }
            }
            else if (m_DownPosX < m_EnterPosX)
            {
                for (int i = 0; i < m_HandCardList.Count; i++)
                {
                    m_HandCardList[i].SetCardColor(false);
                    m_HandCardList[i].bSelect = false;

                    m_NowX = m_HandCardList[i].RectTrans.anchoredPosition.x;
                    if (m_NowX <= m_EnterPosX && m_NowX >= m_DownPosX)
                    {
                        m_HandCardList[i].SetCardColor(true);
                        m_HandCardList[i].bSelect = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 点击手牌区域
    /// </summary>
    /// <param name="handle"></param>
    public void OnDownCard(DA_SceneHandCardUI handle)
    {
        Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_SelectCard);
        m_bCardDown = true;

        for (byte i = 0; i < m_HandCardList.Count; i++)
        {
            if (handle.Obj == m_HandCardList[i].Obj)
            {
                m_HandCardList[i].SetCardColor(true);
                m_HandCardList[i].bSelect = true;
                m_DownPosX = m_HandCardList[i].RectTrans.anchoredPosition.x;
            }
        }
    }

    /// <summary>
    /// 抬起手牌区域
    /// </summary>
    /// <param name="handle"></param>
    public void OnUpCard(DA_SceneHandCardUI handle)
    {
        m_bCardDown = false;

        // The snapshot is taken before the toggle below, so m_PopCardList holds the raised cards
        // as they were before this release.
        GetPopCardData();

        m_SelectCardList.Clear();

        for (byte i = 0; i < m_HandCardList.Count; i++)
        {
            if (m_HandCardList[i].bSelect)
            {
                m_SelectCardList.Add(m_HandCardList[i]);
            }
        }

        for (byte i = 0; i < m_SelectCardList.Count; i++)
        {
            m_SelectCardList[i].SetCardColor(false);
            m_SelectCardList[i].bSelect = false;

            if (m_SelectCardList[i].bPop)
            {
                m_SelectCardList[i].bPop = false;
                m_SelectCardList[i].SetYPos(false);
            }
            else
            {
                m_SelectCardList[i].bPop = true;
                m_SelectCardList[i].SetYPos(true);
            }
        }

        // The data manager is notified only when the local seat is the current player.
        if(Singleton<DA_SceneDataMgr>.Instance.wCurrentUser == Player.Instance.nSeatID)
            Singleton<DA_SceneDataMgr>.Instance.OnMessageLeftHitCard();
    }

    /// <summary>
    /// 获取提起的牌的数据
    /// </summary>
    /// <returns></returns>
    public void GetPopCardData()
    {
        m_PopCardList.Clear();
        for (byte i = 0; i < m_HandCardList.Count; i++)
        {
            if (m_HandCardList[i].bPop)
            {
                m_PopCardList.Add(m_HandCardList[i].CardValue);
            }
        }
    }

    /// <summary>
    /// 设置手牌数据
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <param name="cbCardCount"></param>
    public bool SetCardData(byte[] cbCardData, byte cbCardCount)
    {
        DA_SceneRuntime.ZeroMemory(m_CardItemArray);

        m_cbCardCount = cbCardCount;
        Debug.Log("设置玩家牌数：" + m_cbCardCount);

        for (byte i = 0; i < cbCardCount; i++)
        {
            m_CardItemArray[i] = cbCardData[i];
        }

        return true;
    }

    /// <summary>
    /// 获取出牌时，选择的牌
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <returns></returns>
    public byte GetShootCard(byte[] cbCardData)
    {
        byte cbCount = 0;
        for (byte i = 0; i < m_HandCardList.Count; i++)
        {
            if (m_cbCardCount <= cbCount)
                break;

            if (m_HandCardList[i].bPop)
            {
                cbCardData[cbCount++] = m_CardItemArray[i];
            }
        }

        return cbCount;
    }

    /// <summary>
    /// 换三张的时候设置出牌的选择
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <param name="cbCardCount"></param>
    /// <returns></returns>
    public bool SetShootCard(byte[] cbCardData, byte cbCardCount)
    {
        for(byte i= 0;i< cbCardCount; i++)
        {
            for(byte j= 0; j < m_HandCardList.Count; j++)
            {
                if(!m_HandCardList[j].bPop && m_HandCardList[j].CardValue == cbCardData[i])
                {
                    m_HandCardList[j].bPop = true;
                    m_HandCardList[j].SetYPos(true);
                    break;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 重置所有的牌的Y轴位置
    /// </summary>
    public void ResetAllYPos()
    {
        m_SelectCardList.Clear();
        m_PopCardList.Clear();

        for (byte i = 0; i < m_HandCardList.Count; i++)
        {
            // Only raised cards are lowered, because SetYPos moves relative to the current
            // position and would push an unraised card 30 below its row.
            if (m_HandCardList[i].bPop == false)
                continue;
            m_HandCardList[i].bPop = false;
            m_HandCardList[i].bSelect = false;
            m_HandCardList[i].SetYPos(false);
        }
    }

    /// <summary>
    /// 移除出牌的牌
    /// </summary>
    /// <param name="cbCardData"></param>
    /// <param name="cbCardCount"></param>
    public void RemoveCardItem(byte[] cbCardData, byte cbCardCount)
    {
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.RemoveCard(cbCardData, cbCardCount, m_CardItemArray, m_cbCardCount);

        m_cbCardCount -= cbCardCount;

        // The remaining values are re-sorted in the array. The loop below then repaints the
        // surviving items in that sorted order, whichever items were destroyed.
        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SortCardList(m_CardItemArray, m_cbCardCount, 0);

        for (byte i = 0; i < cbCardCount; i++)
        {
            for(byte j= 0;j< m_HandCardList.Count; j++)
            {
                // Only the first item matching each removed value is destroyed, so removing a
                // value twice destroys two separate items.
                if (m_HandCardList[j].CardValue == cbCardData[i])
                {
                    m_HandCardList[j].ShutDown();
                    m_HandCardList.RemoveAt(j);
                    break;
                }
            }
        }

        m_SelectCardList.Clear();
        m_PopCardList.Clear();
        // ResetAllYPos clears both lists again and lowers any surviving raised card before the
        // repaint.
        ResetAllYPos();

        for (byte i = 0; i < m_cbCardCount;i++)
        {
            m_HandCardList[i].SetCardColor(false);
            m_HandCardList[i].bPop = false;
            m_HandCardList[i].SetCardImage(m_CardItemArray[i]);
        }

        // UpdateCardPos runs only when cards remain. It respaces the row and clears the raised and
        // selected flags.
        if(m_HandCardList.Count > 0)
            UpdateCardPos();
    }

    /// <summary>
    /// 设置最后一张牌
    /// </summary>
    public void SetLastCard(byte cbCardData)
    {
        m_bLastCard = cbCardData;
        m_CardItemArray[m_cbCardCount-1] = cbCardData;

        Tweener tweenr = m_HandCardList[m_cbCardCount-1].Obj.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.5f);
        tweenr.SetEase(Ease.InOutQuad);
        tweenr.OnComplete(LastFanCard);
    }

    /// <summary>
    /// 翻开最后一张牌
    /// </summary>
    void LastFanCard()
    {
        m_HandCardList[m_cbCardCount-1].SetCardImage(m_CardItemArray[m_cbCardCount-1]);

        Tweener tweenr = m_HandCardList[m_cbCardCount-1].Obj.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
        tweenr.SetEase(Ease.InOutQuad);
    }

    /// <summary>
    /// 排序牌
    /// </summary>
    public void SortList()
    {
        // Stops when there are fewer items than counted cards, because the loop below indexes the
        // list up to m_cbCardCount.
        if (m_HandCardList.Count < m_cbCardCount)
            return;

        Debug.Log("排序扑克");

        ResetAllYPos();

        Singleton<DA_SceneDataMgr>.Instance.GameLogic.SortCardList(m_CardItemArray, m_cbCardCount, 0);
        for (byte i = 0; i < m_cbCardCount; i++)
        {
            m_HandCardList[i].SetCardColor();
            m_HandCardList[i].bPop = false;
            m_HandCardList[i].SetCardImage(m_CardItemArray[i]);
        }
    }

    /// <summary>
    /// 设置间隔距离
    /// </summary>
    private void UpdateCardPos()
    {
        if (Singleton<DA_SceneDataMgr>.Instance.GameStatus == 100)
        {
            if (m_HandCardList.Count > 1 && m_HandCardList.Count < 10)
            {
                var count = m_HandCardList.Count - 1;
                m_ParentRectTrans.anchoredPosition = new Vector2(m_OrgParentRectPos.x - 50 * count, m_ParentRectTrans.anchoredPosition.y);
            }
            else if (m_HandCardList.Count >= 10)
            {
                m_ParentRectTrans.anchoredPosition = new Vector2(m_OrgParentRectPos.x - 400, m_ParentRectTrans.anchoredPosition.y);
            }
        }
        else
        {
            // In the other statuses, 2 to 6 cards shift by 42 per extra card. From 7 to 11 cards
            // one fewer step is used, so 8 cards shift 42 × 6 = 252. Twelve or more cards shift by
            // 400, and 0 or 1 card restores the original position.
            var count = m_HandCardList.Count - 1;

            if (m_HandCardList.Count > 1 && m_HandCardList.Count < 12)
            {
                if (m_HandCardList.Count > 6)
                {
                    count = m_HandCardList.Count-2;
                }
                else
                {
                    count = m_HandCardList.Count - 1;
                }
                m_ParentRectTrans.anchoredPosition = new Vector2(m_OrgParentRectPos.x - 42 * count, m_ParentRectTrans.anchoredPosition.y);
            }
            else if (m_HandCardList.Count >= 12)
            {
                m_ParentRectTrans.anchoredPosition = new Vector2(m_OrgParentRectPos.x - 400, m_ParentRectTrans.anchoredPosition.y);
            }
            else
            {
                m_ParentRectTrans.anchoredPosition = m_OrgParentRectPos;
            }
        }

        float dis = (80);
        // Card spacing is 880 divided by the card count, capped at 80. Eleven or fewer cards use
        // 80, while 13 cards use about 67.7.
        dis = (880.0f / (m_HandCardList.Count * 1.0f));

        if (dis > 80)
        {
            dis = (80);
        }

        for (byte i = 0; i < m_HandCardList.Count; i++)
        {
            // Each card's y is reset to the template's y, which drops any raised offset. The flags
            // are cleared here to match.
            m_HandCardList[i].RectTrans.anchoredPosition = new Vector2(m_OrgCardItemRectTrans.anchoredPosition.x + dis * i, m_OrgCardItemRectTrans.anchoredPosition.y);
            m_HandCardList[i].bPop = false;
            m_HandCardList[i].bSelect = false;
        }

    }

    /// <summary>
    /// 移除手牌
    /// </summary>
    public void RemoveAllCard()
    {
        for (;0 < m_HandCardList.Count;)
        {
            if (m_HandCardList[0] != null)
            {
                m_HandCardList[0].ShutDown();
                // Items are destroyed front first until the list is empty. The count, both lists
                // and the value array are then reset, so a later SetCardData and DrawCardControl
                // start from nothing.
                Utility.ListRemoveAt(m_HandCardList, 0);
            }
        }

        Debug.Log("玩家牌数清空");

        m_cbCardCount = 0;
        m_PopCardList.Clear();
        m_SelectCardList.Clear();
        DA_SceneRuntime.ZeroMemory(m_CardItemArray);
    }
}
