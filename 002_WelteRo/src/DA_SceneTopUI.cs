/*
 * Builds the top settings drop-down menu from a prefab loaded asynchronously under child 11 of the
 * main game UI. The menu buttons are back to hall, rules, trusteeship and settings. Each button
 * forwards to DA_SceneDataMgr and then closes the menu through OnMessageSwitch. A separate toggle
 * button opens and closes the menu by playing one paused tween forward or backward. In scene type
 * 4, it also stops or restarts the match timer.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DA_SceneTopUI
{
    private Transform m_BaseTransform;//界面初始值
    private Button m_ButtonTrust;
    private GameObject m_AreObj;
    private Transform m_AreTrans;
    /// <summary>
    /// Menu state, starting false (closed); OnMessageSwitch flips it on each call.
    /// </summary>
    private bool m_bShowOrHide;//显示或者隐藏

    private Text[] m_GameInfoText = new Text[2];

    public void Init()
    {
        Loader.Instance.LoadPrefab("DaDaA", "UI/Top_SettingModule", (item) =>
        {
            // Ignores a failed load and any load finishing after the menu is already set up, so
            // repeated Init calls wire only the first result.
            if (item == null || m_BaseTransform != null)
            {
                return;
            }
            m_BaseTransform = item.transform;
            m_BaseTransform.SetParent(Singleton<DA_SceneUIMgr>.Instance.GameMainUI.BaseTrans.GetChild(11), false);
            m_BaseTransform.localPosition = Vector3.zero;
            m_BaseTransform.localScale = Vector3.one;

            m_AreObj = m_BaseTransform.GetChild(1).gameObject;
            m_AreTrans = m_AreObj.transform;
            m_ButtonTrust = m_AreTrans.GetChild(1).GetChild(2).GetComponent<Button>();

            EventTriggerListener.Get(m_AreTrans.GetChild(1).GetChild(0).gameObject).onClick = OnMessageBackHall;
            EventTriggerListener.Get(m_AreTrans.GetChild(1).GetChild(1).gameObject).onClick = OnMessageRule;
            EventTriggerListener.Get(m_ButtonTrust.gameObject).onClick = OnMessageTrust;
            EventTriggerListener.Get(m_AreTrans.GetChild(1).GetChild(3).gameObject).onClick = OnMessageSetting;
            EventTriggerListener.Get(m_BaseTransform.GetChild(0).GetChild(0).gameObject).onClick = OnMessageSwitch;

            // Slides the button area down 75 units over 0.3 s. The tween is kept alive and paused
            // so OnMessageSwitch can replay it on the transform in either direction.
            Tweener _tween = m_AreTrans.DOLocalMoveY(m_AreTrans.localPosition.y - 75, 0.3f, false).SetAutoKill(false).SetEase(Ease.InOutQuad).Pause();
        });
    }

    /// <summary>
    /// 值更新
    /// </summary>
    public void UpdateGameView()
    {
        if (Player.Instance.m_SceneType == 1)
        {
            return;
        }
        // Loads the menu lazily the first time the view is refreshed outside scene type 1.
        if (m_BaseTransform == null)
        {
            Init();
        }
    }

    /// <summary>
    /// 定时更新方法
    /// </summary>
    public void Update(float detalTime)
    {
    }

    /// <summary>
    /// 返回
    /// </summary>
    private void OnMessageBackHall(GameObject go)
    {
        Singleton<DA_SceneDataMgr>.Instance.OnMessageBackHall();
        // Each menu action closes the menu afterwards by toggling it.
        OnMessageSwitch(null);
    }
    /// <summary>
    /// 规则
    /// </summary>
    private void OnMessageRule(GameObject go)
    {
        Singleton<DA_SceneDataMgr>.Instance.OnMessageRule();
        OnMessageSwitch(null);
    }
    /// <summary>
    /// 托管
    /// </summary>
    private void OnMessageTrust(GameObject go)
    {
        int mySelfChairId = DRAVOLIN.DaA.DA_SceneRuntime.GetMeChairID();
        // With an empty hand the button is re-enabled and no request is sent. If trusteeship is
        // already on, the click is ignored. Otherwise the request is sent and the menu closed.
        if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[mySelfChairId] == 0)
        {
            m_ButtonTrust.interactable = true;
            return;
        }
        if (Singleton<DA_SceneDataMgr>.Instance.bStustee)
        {
            return;
        }
        Singleton<DA_SceneDataMgr>.Instance.OnMessageTrust();
        OnMessageSwitch(null);
    }
    /// <summary>
    /// 设置托管禁用状态
    /// </summary>
    public void SetTrustMask()
    {
        // Sets the trust button interactable; this is the same reset OnMessageTrust makes when the
        // player's hand is empty.
        m_ButtonTrust.interactable = true;
    }
    /// <summary>
    /// 设置
    /// </summary>
    private void OnMessageSetting(GameObject go)
    {
        Singleton<DA_SceneDataMgr>.Instance.OnMessageSetting();
        OnMessageSwitch(null);
    }
    /// <summary>
    /// 开关
    /// </summary>
    private void OnMessageSwitch(GameObject go)
    {
        //点击之后隐藏
        if (!m_bShowOrHide)
        {
            // Opening plays the slide forward and, in match scene type 4, stops the match time
            // count.
            m_AreTrans.DOPlayForward();
            m_bShowOrHide = true;

            if (Player.Instance.m_SceneType == 4)
            {
                Singleton<DA_SceneUIMgr>.Instance.PanelMatch.CtrlTimeCount(false);
            }
        }
        else
        {
            // Closing plays the slide back and restarts the match time count in scene type 4.
            m_AreTrans.DOPlayBackwards();
            m_bShowOrHide = false;

            if (Player.Instance.m_SceneType == 4)
            {
                Singleton<DA_SceneUIMgr>.Instance.PanelMatch.CtrlTimeCount(true);
            }
        }
    }

    /// <summary>
    /// Get set
    /// </summary>
    public Transform BaseTransform
    {
        get
        {
            return m_BaseTransform;
        }
        set
        {
            m_BaseTransform = value;
        }
    }
}
