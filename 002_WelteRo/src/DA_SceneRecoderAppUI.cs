using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.DaA;

/// <summary>
/// 记牌器: counts, per point (A to K, small and big joker), the cards of the two decks not yet seen
/// (played cards and the own hand taken off, taken-back cards put back) and shows them in a panel.
/// </summary>
public class DA_SceneRecoderAppUI
{
    const byte POINT_COUNT = 15;
    private GameObject m_BaseObj;
    private Text[] m_CountText = new Text[POINT_COUNT];
    private byte[] m_cbRemain = new byte[POINT_COUNT];
    private bool m_bOpen;       //玩家打开
    private bool m_bLoading;
    private bool m_bOffLine;    //断线重连后计数不全
    private bool m_bDirty;

    public DA_SceneRecoderAppUI()
    {
        ResetRecordCardAppData();
    }

    // Two decks: 8 of each point, 2 of each joker.
    private static byte FullCount(int idx)
    {
        return (byte)(idx < 13 ? 8 : 2);
    }

    /// <summary>
    /// 新局: every card unseen again.
    /// </summary>
    public void ResetRecordCardAppData()
    {
        for (byte i = 0; i < POINT_COUNT; i++)
            m_cbRemain[i] = FullCount(i);
        m_bOffLine = false;
        m_bDirty = true;
    }

    /// <summary>
    /// After a reconnect the cards played while away were not counted.
    /// </summary>
    public void SetOffLineState(bool bOffLine)
    {
        m_bOffLine = bOffLine;
        m_bDirty = true;
    }

    /// <summary>
    /// Seen cards are taken off; with bTake the cards go back into a hand and count as unseen again.
    /// </summary>
    public void UpdateCardData(byte[] cbCardData, byte cbCardCount, bool bTake)
    {
        for (byte i = 0; i < cbCardCount && i < cbCardData.Length; i++)
        {
            int idx = (cbCardData[i] & DA_SceneRuntime.MASK_VALUE) - 1;
            if (idx < 0 || idx >= POINT_COUNT)
                continue;
            if (bTake)
            {
                if (m_cbRemain[idx] < FullCount(idx)) m_cbRemain[idx]++;
            }
            else if (m_cbRemain[idx] > 0)
                m_cbRemain[idx]--;
        }
        m_bDirty = true;
    }

    public void OpenRecordCardApp()
    {
        m_bOpen = true;
        m_bDirty = true;
        if (m_BaseObj != null)
        {
            m_BaseObj.SetActive(true);
            return;
        }
        if (m_bLoading || Singleton<DA_SceneUIMgr>.Instance.GameMainUI == null)
            return;
        m_bLoading = true;
        Loader.Instance.LoadPrefab("DaDaA", "UI/RecordCardApp", (item) =>
        {
            m_bLoading = false;
            if (item == null || m_BaseObj != null || Singleton<DA_SceneUIMgr>.Instance.GameMainUI == null)
                return;
            m_BaseObj = item;
            m_BaseObj.transform.SetParent(Singleton<DA_SceneUIMgr>.Instance.GameMainUI.BaseTrans, false);
            m_BaseObj.transform.localPosition = Vector3.zero;
            m_BaseObj.transform.localScale = Vector3.one;
            // Child 0 holds one count text per point, child 1 the off-line tip; a tap closes the panel.
            for (byte i = 0; i < POINT_COUNT; i++)
                m_CountText[i] = m_BaseObj.transform.GetChild(0).GetChild(i).GetComponent<Text>();
            EventTriggerListener.Get(m_BaseObj).onClick = (go) => ShutDownRecoredApp();
            m_BaseObj.SetActive(m_bOpen);
            m_bDirty = true;
        });
    }

    public void ShutDownRecoredApp()
    {
        m_bOpen = false;
        if (m_BaseObj != null)
            m_BaseObj.SetActive(false);
    }

    public void Update(float deltaTime)
    {
        if (!m_bOpen || m_BaseObj == null)
            return;
        // The recorder closes once its bought time has run out.
        if (Player.Instance.CalCardTime <= 0)
        {
            ShutDownRecoredApp();
            return;
        }
        if (!m_bDirty)
            return;
        m_bDirty = false;
        for (byte i = 0; i < POINT_COUNT; i++)
        {
            if (m_CountText[i] != null)
                m_CountText[i].text = m_cbRemain[i].ToString();
        }
        m_BaseObj.transform.GetChild(1).gameObject.SetActive(m_bOffLine);
    }
}
