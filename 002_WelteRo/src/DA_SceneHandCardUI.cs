/*
 * Wraps one card item in the hand. Init clones a template under a parent and keeps its image,
 * value, and raised and selected flags. Pointer enter, down and up events on the clone go to the
 * scene card manager's matching handlers unless bPositively is false. The y position moves by
 * relative 30-unit steps, so callers keep bPop in step with SetYPos. ResetYPos restores the y
 * captured at Init.
 */
using DRAVOLIN.DaA;
using UnityEngine;
using UnityEngine.UI;

public class DA_SceneHandCardUI
{
    /// <summary>
    /// 整个Item
    /// </summary>
    private GameObject m_ItemObj;

    /// <summary>
    /// Item自己在父级下的坐标
    /// </summary>
    private Transform m_BaseTrans;

    /// <summary>
    /// Item自己的RectTransform
    /// </summary>
    private RectTransform m_RectTrans;

    /// <summary>
    /// 原先坐标
    /// </summary>
    private Vector2 m_OrgPos;

    /// <summary>
    /// 牌的图片
    /// </summary>
    private Image m_CardImage;

    /// <summary>
    /// 牌值
    /// </summary>
    private byte m_CardValue;

    /// <summary>
    /// 是否提起
    /// </summary>
    private bool m_bPop;

    /// <summary>
    /// 是否被选择
    /// </summary>
    private bool m_bSelect;

    /// <summary>
    /// 唯一ID
    /// </summary>
    private byte m_OnlyID;

    /// <summary>
    /// When false, the three input handlers return early, so this card ignores pointer events.
    /// </summary>
    private bool m_bPositively = true;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="go"></param>
    /// <param name="parent"></param>
    public void Init(GameObject go,Transform parent)
    {
        m_ItemObj = GameObject.Instantiate(go);

        m_BaseTrans = m_ItemObj.transform;
        m_RectTrans = m_BaseTrans.GetComponent<RectTransform>();
        // Parenting with worldPositionStays false keeps the template's local layout. The original
        // position is read after parenting, so it is relative to the new parent.
        m_BaseTrans.SetParent(parent,false);

        m_CardImage = m_BaseTrans.GetComponent<Image>();

        m_ItemObj.SetActive(true);

        m_OrgPos = m_RectTrans.anchoredPosition;

        m_bPop = false;
        m_bSelect = false;

        // Each handler is assigned rather than added, so calling Init again on the same clone
        // replaces the handlers instead of stacking them.
        EventTriggerListener.Get(m_ItemObj).onEnter = OnEnterCard;
        EventTriggerListener.Get(m_ItemObj).onDown = OnDownCard;
        EventTriggerListener.Get(m_ItemObj).onUp = OnUpCard;
    }

    /// <summary>
    /// 设置牌的图片
    /// </summary>
    /// <param name="value"></param>
    public void SetCardImage(byte value)
    {
        if (value == 0)
        {
            Debug.Log("牌值为----------------------------0-------");
            return;
        }
        m_CardValue = value;
        int index = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardIndx(value);
        m_CardImage.overrideSprite = Define.GetCardSprite(index);
    }

    /// <summary>
    /// 设置牌的颜色
    /// </summary>
    /// <param name="bGray"></param>
    public void SetCardColor(bool bGray = false)
    {
        if (bGray)
        {
            m_CardImage.color = Color.gray;
        }
        else
        {
            m_CardImage.color = Color.white;
        }
    }

    /// <summary>
    /// 设置Item的颜色
    /// </summary>
    /// <param name="color"></param>
    public void SetCardHeapColor(Color color)
    {
        m_CardImage.color = color;
    }

    /// <summary>
    /// 设置垂直方向的提起与落下的坐标
    /// </summary>
    /// <param name="bPop"></param>
    public void SetYPos(bool bPop)
    {
        if (bPop)
        {
            m_RectTrans.anchoredPosition += new Vector2(0, 30);
        }
        else
        {
            m_RectTrans.anchoredPosition -= new Vector2(0, 30);
        }
    }

    /// <summary>
    /// 重置垂直方向的提起与落下的坐标
    /// </summary>
    public void ResetYPos()
    {
        m_bSelect = false;
        m_bPop = false;
        m_RectTrans.anchoredPosition = new Vector2(m_RectTrans.anchoredPosition.x, m_OrgPos.y);
    }

    #region 输入事件

    /// <summary>
    /// 进入Item
    /// </summary>
    /// <param name="go"></param>
    private void OnEnterCard(GameObject go)
    {
        if (!m_bPositively)
            return;

        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.OnEnterCard(this);
    }

    /// <summary>
    /// 点击Item
    /// </summary>
    /// <param name="go"></param>
    private void OnDownCard(GameObject go)
    {
        if (!m_bPositively)
            return;

        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.OnDownCard(this);
    }

    /// <summary>
    /// 抬起Item
    /// </summary>
    /// <param name="go"></param>
    private void OnUpCard(GameObject go)
    {
        if (!m_bPositively)
            return;

        Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.OnUpCard(this);
    }
    #endregion

    /// <summary>
    /// 销毁
    /// </summary>
    public void ShutDown()
    {
        if (m_ItemObj != null)
        {
            GameObject.Destroy(m_ItemObj);
            m_ItemObj = null;
        }
    }

    #region 属性

    /// <summary>
    /// 图Item
    /// </summary>
    public GameObject Obj
    {
        get
        {
            return m_ItemObj;
        }
    }

    /// <summary>
    /// 是否提起
    /// </summary>
    public bool bPop
    {
        get
        {
            return m_bPop;
        }
        set
        {
            m_bPop = value;
        }
    }

    /// <summary>
    /// 是否被选择
    /// </summary>
    public bool bSelect
    {
        get
        {
            return m_bSelect;
        }
        set
        {
            m_bSelect = value;
        }
    }

    /// <summary>
    /// Item的RectTransform
    /// </summary>
    public RectTransform RectTrans
    {
        get
        {
            return m_RectTrans;
        }
        set
        {
            m_RectTrans = value;
        }
    }

    /// <summary>
    /// 牌值
    /// </summary>
    public byte CardValue
    {
        get
        {
            return m_CardValue;
        }
        set
        {
            m_CardValue = value;
        }
    }

    public bool bPositively
    {
        get
        {
            return m_bPositively;
        }

        set
        {
            m_bPositively = value;
        }
    }

    public byte OnlyID
    {
        get
        {
            return m_OnlyID;
        }

        set
        {
            m_OnlyID = value;
        }
    }
    #endregion
}
