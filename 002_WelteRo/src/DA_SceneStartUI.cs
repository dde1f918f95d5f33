/*
 * Runs the start panel, which is child 6 of the first UI panel: a ready button, a switch-table
 * button, a third button and two tip objects. Init has to run first, because it looks up every
 * object the other methods use. In scene type 1, Init stops after finding the panel, and
 * OnShowWindow does nothing. Pressing ready sends the start message, hides the panel and arms a
 * 0.5 s timer. MyUpdate uses that timer to show the third button again.
 */
using DRAVOLIN.UI;
using UnityEngine;
using UnityEngine.UI;
public class DA_SceneStartUI
{
    private GameObject m_BaseObj;
    private Transform m_BaseTrans;
    private GameObject m_ReadAlarmEft;
    private GameObject m_LeaveStandTips;
    private GameObject m_LongTimeTrustTips;
    /// <summary>
    /// Index 0 is ready, 1 is switch table, 2 is the button shown again after ready; Init wires
    /// both 1 and 2 to the switch handler.
    /// </summary>
    private GameObject[] m_BtObj=new GameObject[3];
    /// <summary>
    /// Seconds left until the third button is shown again; 0 means no countdown is running.
    /// </summary>
    private float m_nElapse;
    private void Start()
    {
    }

    public EventTriggerListener.VoidDelegate continueGameDelegate;
    /// <summary>
    /// 初始化方法
    /// </summary>
    public void Init()
    {
        m_BaseObj = UGUIManager.Instance._Pannels[0].GetChild(6).gameObject;
        m_BaseTrans = m_BaseObj.transform;
        if (Player.Instance.m_SceneType == 1)
        {
            return;
        }
        for (byte i = 0; i < m_BtObj.Length; i++)
        {
            m_BtObj[i] = m_BaseTrans.GetChild(i).gameObject;
            if (i == 0)
            {
                EventTriggerListener.Get(m_BtObj[i]).onClick = OnBnClickedReady;
            }
            else
            {
                EventTriggerListener.Get(m_BtObj[i]).onClick = OnBnClickedSwitch;
            }
        }
        m_ReadAlarmEft = m_BtObj[0].transform.GetChild(0).gameObject;

        m_LeaveStandTips = m_BaseTrans.GetChild(3).gameObject;
        m_LongTimeTrustTips = m_BaseTrans.GetChild(4).gameObject;

        // Ready and switch start visible only when the game status is 0.
        if (Singleton<DA_SceneDataMgr>.Instance.GameStatus == 0)
        {
            m_BtObj[0].SetActive(true);
            m_BtObj[1].SetActive(true);
        }
        else
        {
            m_BtObj[0].SetActive(false);
            m_BtObj[1].SetActive(false);
        }

        // Exposes the ready handler so other code can trigger the same start as a click.
        continueGameDelegate = OnBnClickedReady;

    }

    /// <summary>
    /// 定时更新方法
    /// </summary>
    public void MyUpdate(float detalTime)
    {
        if (m_BaseObj == null)
        {
            return;
        }
        // Counts down the timer set by ready. For example, at about 0.016 s per frame, 0.5 s runs
        // out after roughly 32 frames; the third button is then shown and the timer is cleared.
        if (m_nElapse > 0)
        {
            m_nElapse -= detalTime;

            if (m_nElapse <= 0)
            {
                m_BtObj[2].SetActive(true);
                m_nElapse = 0;
            }
        }
    }
    /// <summary>
    /// 点击准备
    /// </summary>
    private void OnBnClickedReady(GameObject go)
    {
        Debug.Log("点击准备");
        Singleton<DA_SceneDataMgr>.Instance.OnMessageStart();
        // The window must be hidden before the timer is set, because OnShowWindow resets m_nElapse
        // to 0.
        OnShowWindow(false);
        m_nElapse = 0.5f;
    }
    /// <summary>
    /// 点击换桌
    /// </summary>
    private void OnBnClickedSwitch(GameObject go)
    {
        Debug.Log("点击换桌");
        Global.Instance.Dialog.Show(DialogType.Loading, 9);
        Singleton<DA_SceneDataMgr>.Instance.OnMessageSwitchTable();
    }
    /// <summary>
    /// 主UI 是否显示
    /// </summary>
    /// <param name="bCmdShow">是否显示</param>
    public void OnShowWindow(bool bCmdShow)
    {
        if (m_BaseObj == null)
        {
            return;
        }
        if (Player.Instance.m_SceneType == 1)
        {
            return;
        }
        //事件
        for (byte i = 0; i < m_BtObj.Length; i++)
        {
            m_BtObj[i].SetActive(bCmdShow);
        }

        m_ReadAlarmEft.SetActive(false);
        m_LeaveStandTips.SetActive(false);

        // Clears any running countdown so a pending re-show of the third button doesn't happen.
        m_nElapse = 0;
    }

    /// <summary>
    /// 没有坐下离开
    /// </summary>
    public void OnMessageLeaveDesk()
    {
        OnShowWindow(false);
        // After all buttons are hidden, only the leave tip and the third button are shown.
        m_LeaveStandTips.SetActive(true);
        m_BtObj[2].SetActive(true);
    }
    /// <summary>
    /// 是否显示开始Effect
    /// </summary>
    public void OnShowEffectWindow(bool bCmdShow)
    {
        m_ReadAlarmEft.SetActive(bCmdShow);
    }
    /// <summary>
    /// 设置长时间托管提示
    /// </summary>
    public void SetLongTimeTrustTips(bool bCmdShow)
    {
        m_LongTimeTrustTips.SetActive(bCmdShow);
    }
    /// <summary>
    /// Get相关
    /// </summary>
    public GameObject BaseObj
    {
        get
        {
            return m_BaseObj;
        }
    }
}
