/*
 * Runs the lobby hall screen: it registers itself in Global, opens and closes the task, shop and
 * player dialogs, shows a fading notice, and forwards lobby updates to the main window module.
 * Each dialog prefab is loaded through PrefabManager, instantiated under Panel_Dialog the first
 * time it is shown, and reused afterwards, and showing any of them hides the main game panel.
 * Opening the task list before its dialog exists is deferred through taskdelay until
 * Show(DialogType.Task) has built it. On Android the back key asks before quitting.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Hall : MonoBehaviour
{

    public GameMainWindowModule m_Main;
    private Transform m_Panel_Dialog;
    private PayDialogHandler m_Pay;
    private TaskDialogHandler m_Task;
    private PlayerDialogHandler m_User;
    private CanvasGroup m_NoticeImage;
    private Text m_NoticeText;
    private Action taskdelay;
    private GameObject broadcastor;

    public string NewNickName;

    private void Awake()
    {
        // Registers itself globally at Awake so other code can reach this hall through Global.
        Global.Instance.m_UI_Hall = this;
        m_Panel_Dialog = transform.FindChild("Panel_Dialog");
        m_Main = Assist.GetComponentForce<GameMainWindowModule>(transform.FindChild("Panel_Main").gameObject);
        m_NoticeImage = transform.FindChild("Notice").GetComponent<CanvasGroup>();
        // The notice starts hidden but keeps its alpha, so the first ShowNotice passes the alpha
        // check.
        m_NoticeImage.gameObject.SetActive(false);
        m_NoticeText = transform.FindChild("Notice/Text").GetComponent<Text>();
    }

    private void LateUpdate()
    {
        // On Android the back button arrives as KeyCode.Escape; confirming the dialog calls
        // SureQuit.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Global.Instance.Dialog.ShowTwo("是否退出游戏!", SureQuit);
            }
        }
    }

    private void SureQuit()
    {
        Application.Quit();
    }

    //显示界面
    public bool Show(DialogType type, int otherType = 0)
    {
        gameObject.SetActive(true);
        Global.Instance.PlaySound(SoundType.Sound_Btn);
        switch (type)
        {
            case DialogType.Task:
                // The first load creates the task dialog; later loads only hide the game panel,
                // since TaskDialogHandler has no show call here.
                Global.Instance.PrefabManager.Load_Task((item) => {
                    if (m_Task == null)
                    {
                        GameObject child = GameObject.Instantiate(item);
                        child.SetActive(true);
                        child.transform.SetParent(m_Panel_Dialog, false);
                        child.transform.localPosition = Vector3.zero;
                        child.transform.localScale = Vector3.one;
                        m_Task = child.AddComponent<TaskDialogHandler>();
                        m_Main.SetPanelGame(false);
                        // A task-list opening deferred by OpenTaskList runs here once the dialog
                        // exists, and the waiting dialog that it opened is closed.
                        if (taskdelay != null)
                        {
                            taskdelay();
                            taskdelay = null;
                            Global.Instance.Dialog.Hide(DialogType.Waiting);
                        }
                    }
                    else
                    {
                        m_Main.SetPanelGame(false);
                    }

                });
                // Task info is requested each time the task dialog is shown, in parallel with the
                // prefab load.
                Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.Task_Info);

                break;
            case DialogType.Pay:
                Global.Instance.PrefabManager.Load_Shop((item) => {
                    if (m_Pay == null)
                    {
                        GameObject child = GameObject.Instantiate(item);
                        child.SetActive(true);
                        child.transform.SetParent(m_Panel_Dialog, false);
                        child.transform.localPosition = Vector3.zero;
                        child.transform.localScale = Vector3.one;
                        m_Pay = child.AddComponent<PayDialogHandler>();
                        // otherType is passed to the shop dialog both on first creation and on
                        // reuse.
                        m_Pay.Show(otherType);
                        m_Main.SetPanelGame(false);
                    }
                    else
                    {
                        m_Pay.Show(otherType);
                        m_Main.SetPanelGame(false);
                    }
                });
                break;

            case DialogType.PlayerSet:
                Global.Instance.PrefabManager.Load_User((item) => {
                    if (m_User == null)
                    {
                        GameObject child = GameObject.Instantiate(item);
                        child.SetActive(true);
                        child.transform.SetParent(m_Panel_Dialog, false);
                        child.transform.localPosition = Vector3.zero;
                        child.transform.localScale = Vector3.one;
                        m_User = child.AddComponent<PlayerDialogHandler>();
                        m_User.show();
                        m_Main.SetPanelGame(false);
                    }
                    else
                    {
                        m_User.show();
                        m_Main.SetPanelGame(false);
                    }
                });
                break;

            default:
                break;
        }
        // Always returns true, whatever the type.
        return true;
    }

    //隐藏界面
    public void Hide(DialogType type, bool bClickBg = false)
    {
        switch (type)
        {
            case DialogType.Task:
                if (m_Task != null)
                {
                    m_Task.Hide();
                }
                break;

            case DialogType.Pay:
                if (m_Pay != null)
                {
                    m_Pay.Hide();
                }
                // Closing the shop always requests the user's money from the server, even when the
                // shop was never created, so the balance is refreshed after any purchase.
                Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.UserMoney);

                break;

            case DialogType.PlayerSet:
                if (m_User != null)
                {
                    m_User.Hide();
                }
                break;




            default:
                break;
        }

    }

    public void UpdateLineNum()
    {
        m_Main.UpdateLineNum();
    }

    //公告提示
    public void UpdateNoticeImage(bool v)
    {
        m_Main.UpdateNoticeImage(v);
    }

    //显示/隐藏  右边按钮
    public void IsHideBtnList()
    {
        m_Main.IsHideBtnList(Define.m_bShow);
    }

    public void OpenTaskList()
    {
        // With no task dialog yet, a waiting dialog is shown and ShowTask is stored; it runs only
        // after Show(DialogType.Task) has built the dialog.
        if (m_Task == null)
        {
            Global.Instance.Dialog.Show(DialogType.Waiting, 0);
            taskdelay = ShowTask;
        }
        else
        {
            ShowTask();
        }
    }

    private void ShowTask()
    {
        m_Task.OpenTaskList();
    }

    public void UpdateTaskList()
    {
        if (m_Task != null)
        {
            m_Task.UpdateTaskList();
        }
    }

    public void SendNewNickName()
    {
        // The update packet takes the user id, current gender, and the stored password and new
        // nickname, both converted with Get4scalPassword before being passed to Init.
        new CMD_GP_UpdateUserInfo()
        {

            dwUserID = Player.Instance.dwUserID,
            cbGender = Player.Instance.cbGender,
            szPassWord = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 33),
            szUserNickName = RoomResolveData.Instance.Get4scalPassword(NewNickName, 32)
        }.Init(1, 501);
    }

    public void Send_UpdateUserName()
    {
        if (m_User != null)
        {
            m_User.Send_UpdateUserInfo();
        }
    }

    public void UpdateNameAndSex()
    {
        // NewNickName is applied first; a non-empty nickname in the player dialog then overrides
        // it and also sets the gender.
        if (!string.IsNullOrEmpty(NewNickName))
        {
            Player.Instance.szNickName = NewNickName;
        }
        if (m_User != null)
        {
            if (!string.IsNullOrEmpty(m_User.m_updateNiceName.Value))
            {
                Player.Instance.szNickName = m_User.m_updateNiceName.Value;
                Player.Instance.cbGender = m_User.GetSex();
            }
        }
        // The views are refreshed after the player fields change, so they show the new values.
        InitUserInfo();
    }

    //更新用户信息
    public void InitUserInfo()
    {
        // Only active views are refreshed.
        if (m_Main.gameObject.activeSelf)
        {
            m_Main.InitUserInfo();
        }
        if (m_User != null)
        {
            if (m_User.gameObject.activeSelf)
            {
                m_User.InitUserInfo();
            }
        }
    }

    public void ShowNotice(string s)
    {
        // The text is always replaced, but the fade starts only when alpha is at 1. A message that
        // arrives during a running fade swaps the text without restarting the fade.
        m_NoticeText.text = s;
        if (m_NoticeImage.alpha < 1)
        {
            return;
        }
        m_NoticeImage.gameObject.SetActive(true);
        m_NoticeImage.alpha = 1;
        // Fades to transparent over 2 seconds; HideNotice then resets alpha to 1 and deactivates
        // the notice, so the next ShowNotice call passes the check.
        Tweener to = m_NoticeImage.DOFade(0, 2);
        to.SetEase(Ease.InExpo);
        to.OnComplete(HideNotice);
        to.Play();
    }

    private void HideNotice()
    {
        m_NoticeImage.alpha = 1;
        m_NoticeImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// 播放金币动画
    /// </summary>
    public void PlayGoldEffect()
    {
        // User info is refreshed first; the purchase notice and gold animation appear only if the
        // shop dialog exists.
        InitUserInfo();
        if (m_Pay != null)
        {
            ShowNotice("购买金币成功！");
            m_Pay.ShowGoldEffect();
        }
    }

    /// 领取VIP奖励
    public void Receive_VipGift(CMD_GR_GetVipPackage data)
    {
        m_Main.Receive_VipGift(data);
    }

    /// 领取VIP签到
    public void Receive_VipSign(int score)
    {
        m_Main.Receive_VipSign(score);
    }

    private void OnDestroy()
    {
        // The dialogs created by Show are destroyed along with the hall.
        Debug.Log("------------------GameHall Destory---------------------");
        if (m_User != null)
        {
            GameObject.Destroy(m_User.gameObject);
        }
        if (m_Task != null)
        {
            GameObject.Destroy(m_Task.gameObject);
        }
        if (m_Pay != null)
        {
            GameObject.Destroy(m_Pay.gameObject);
        }
    }
}
