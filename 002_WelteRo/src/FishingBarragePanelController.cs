/*
 * Runs the in-game chat panel. It sends typed text and quick phrases to the room, switches between
 * the chat and option tabs by resizing and reskinning the two tab buttons, and copies the three
 * message-filter toggles into FishingBarrageManager. A history entry is made in PushToHistoryPanel
 * and handed to FishingBarragePanelHistoryQueue, which raises AddHistoryMessageEvent back into
 * AddHistoryMessageToCont. When the queue is over capacity it raises RemoveHistoryMessageEvent,
 * and RemoveAHistoryMessage then destroys the first child of _tranContent. Awake subscribes to
 * both queue events and to system messages, and OnDestroy undoes this and clears the queue and the
 * task list.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using WelteRo;
using System;

public class FishingBarragePanelController : UGUIBaseFrame
{
    /// <summary>
    /// Parent of the history entries; RemoveAHistoryMessage treats child 0 as the oldest one.
    /// </summary>
    public Transform _tranContent;
    /// <summary>
    /// Prefab for BubbleType.Me entries; othermantalk is used for Player and systemtalk for System.
    /// </summary>
    public GameObject myselftalk;
    public GameObject othermantalk;
    public GameObject systemtalk;

    public InputField _tInputStr;
    public GameObject chatPanel;
    public GameObject optionPanel;
    /// <summary>
    /// The history entry whose twoButton was opened last; HideOtherTwoButton replaces it on each
    /// selection.
    /// </summary>
    public GameObject _beSelected;

    public GameObject chatButton;
    public GameObject settingButton;
    public GameObject commlanguagecontent;

    public Toggle _showNotVipMessage;
    public Toggle _showLowVipMessage;
    public Toggle _showSystemMessage;

    public int idcount = 1;
    /// <summary>
    /// Toggle ids 1, 2 and 3 map to the non-VIP, low-VIP and system message flags; any other id, or
    /// a missing manager, changes nothing.
    /// </summary>
    public void OnChangeShowToggle(int toggleId)
    {
        if (FishingBarrageManager.Instance != null)
        {
            switch (toggleId)
            {
                case 1:
                    FishingBarrageManager.Instance._showNotVipMessage = _showNotVipMessage.isOn;
                    break;
                case 2:
                    FishingBarrageManager.Instance._showLowVipMessage = _showLowVipMessage.isOn;
                    break;
                case 3:
                    FishingBarrageManager.Instance._showSystemMessage = _showSystemMessage.isOn;
                    break;
            }
        }
    }

    /// <summary>
    /// Gives the entry HideOtherTwoButton as its callback, so opening one entry's buttons closes
    /// the ones opened before it.
    /// </summary>
    public void AddHistoryMessageToCont(GameObject go)
    {
        go.GetComponent<FishingHistoryTalkPre>().Register(HideOtherTwoButton);
    }

    /// <summary>
    /// Hides the previous selection's buttons and remembers go; MeOnClick activates go's own
    /// buttons only after this returns, so reselecting the same entry still leaves it open.
    /// </summary>
    public void HideOtherTwoButton(GameObject go)
    {
        if (_beSelected != null)
        {
            _beSelected.GetComponent<FishingHistoryTalkPre>().twoButton.SetActive(false);
        }
        _beSelected = go;
    }

    //对话框建立
    public void OnChatButtonClick()
    {
        optionPanel.SetActive(false);
        chatPanel.SetActive(true);

        // Each tab state has its own fixed sizes and positions for both buttons;
        // OnOptionButtonClick sets the other pair of values.
        var aa = chatButton.GetComponent<RectTransform>();
        aa.sizeDelta = new Vector2(157.7f, 57.2f);
        aa.anchoredPosition = new Vector2(104.3f, -62.5f);

        // The sprite arrives through a callback; a null result leaves the current sprite in place.
        Loader.Instance.LoadRealSprite(Define.PathName_Fishing, "ChatPanel/_0018_", (t) =>
        {
            if (t != null)
            {
                chatButton.GetComponent<Image>().sprite = t;
            }
        });

        var gg = settingButton.GetComponent<RectTransform>();
        gg.sizeDelta = new Vector2(152f, 46f);
        gg.anchoredPosition = new Vector2(238f, -59.8f);

        Loader.Instance.LoadRealSprite(Define.PathName_Fishing, "ChatPanel/_0026_", (t) =>
        {
            if (t != null)
            {
                settingButton.GetComponent<Image>().sprite = t;
            }
        });

        WelteRoSoundCtrler.Instance.PlaySFX((int)SFX.SFX_Tase);
    }

    public void OnBeClickMySelf()
    {
        // Hides the panel by scaling it to zero rather than deactivating it, so the object stays
        // alive and its event subscriptions stay in place.
        this.GetComponent<RectTransform>().localScale = Vector3.zero;
    }
    //设置建立
    public void OnOptionButtonClick()
    {
        optionPanel.SetActive(true);
        chatPanel.SetActive(false);

        var aa = chatButton.GetComponent<RectTransform>();
        aa.sizeDelta = new Vector2(141f, 46f);
        aa.anchoredPosition = new Vector2(94.1f, -63.3f);

        Loader.Instance.LoadRealSprite("Fishing", "ChatPanel/_0024_", (t) =>
        {
            if (t != null)
            {
                chatButton.GetComponent<Image>().sprite = t;
            }
        });

        var gg = settingButton.GetComponent<RectTransform>();
        gg.sizeDelta = new Vector2(183.7f, 59.3f);
        gg.anchoredPosition = new Vector2(236.8f, -62.6f);

        Loader.Instance.LoadRealSprite(Define.PathName_Fishing, "ChatPanel/_0025_", (t) =>
        {
            if (t != null)
            {
                settingButton.GetComponent<Image>().sprite = t;
            }
        });

        WelteRoSoundCtrler.Instance.PlaySFX((int)SFX.SFX_Tase);
    }

    public void OnShortCuntMessageButton(string _strMessage)
    {
        // Quick phrases are sent with an "s:" prefix, while text typed into the field is sent as
        // it is.
        RoomResolveData.Instance.SendChat("s:" + _strMessage);
        WelteRoSoundCtrler.Instance.PlaySFX((int)SFX.SFX_Tase);
    }

    public void SendChatFromInput()
    {
        // Empty input is only logged, and the click sound plays in both cases.
        if (_tInputStr.text.Length >= 1)
        {
            DRAVOLIN.Debug.Log(_tInputStr.text, null);
            RoomResolveData.Instance.SendChat(_tInputStr.text);
            // The field is cleared after sending and its limit is then set to 20 characters.
            _tInputStr.text = null;
            _tInputStr.characterLimit = 20;

        }
        else
        {
            DRAVOLIN.Debug.Log("the InputField is Null", null);
        }
        WelteRoSoundCtrler.Instance.PlaySFX((int)SFX.SFX_Tase);

    }

    public void InitCommLanButton()
    {
        // Fills one label per child of commlanguagecontent; child i gets phrase i from Chator,
        // filtered and wrapped in 【】, so three children get phrases 0, 1 and 2.
        for (int i = 0; i < commlanguagecontent.transform.childCount; i++)
        {
            string str = Chator.GetContent(i);
            string str2 = Define.FilterText(str);
            string str3 = "【" + str2 + "】";
            // Each child needs a child named "Text" that has a Text component.
            commlanguagecontent.transform.GetChild(i).FindChild("Text").GetComponent<Text>().text = str3;
        }
    }

    public void RemoveAHistoryMessage()
    {
        // Called by the queue right after it drops its oldest entry, so removing child 0 keeps the
        // panel in step with the queue while new entries are appended last.
        var conts = _tranContent.GetChild(0);
        ObjectPoolController.Destroy(conts.gameObject);
    }

    void Awake()
    {
        // The history queue is a plain singleton that outlives this panel, so these subscriptions
        // are removed again in OnDestroy.
        FishingBarragePanelHistoryQueue.Instance.AddHistoryMessageEvent += AddHistoryMessageToCont;
        FishingBarragePanelHistoryQueue.Instance.RemoveHistoryMessageEvent += RemoveAHistoryMessage;
        RoomResolveData.Instance._event._eventOnSystemMessage += ShowShieldNotice;
        InitCommLanButton();
    }
    void OnDestroy()
    {
        FishingBarragePanelHistoryQueue.Instance.AddHistoryMessageEvent -= AddHistoryMessageToCont;
        FishingBarragePanelHistoryQueue.Instance.RemoveHistoryMessageEvent -= RemoveAHistoryMessage;
        RoomResolveData.Instance._event._eventOnSystemMessage -= ShowShieldNotice;
        // Empties the shared queue so that the next panel starts counting toward the 30-entry cap
        // from zero.
        FishingBarragePanelHistoryQueue.Instance.ClearTheData();
        FishingTaskMoudleManager.Instance.ClearTaskList();
    }

    public void ShowShieldNotice(CMD_GR_Message msg, int value)
    {
        // Only system messages containing "抱歉" are shown as a simple popup; the value argument is
        // not used.
        if (msg.szContent.Contains("抱歉"))
        {
            FrameMessageSimple.ShowMessageSimple(msg.szContent, Vector3.zero, FrameMessageSimple.MoveType.Simple, 1f, null);
        }
    }
    void Update()
    {

    }

    /// <summary>
    /// Picks the prefab by bubble type and attaches the data; the entry lays itself out later, in
    /// its own Update.
    /// </summary>
    public void PushToHistoryPanel(BubbleType bt, FishingHistoryStruct fhs)
    {
        GameObject conts = null;
        switch (bt)
        {
            case BubbleType.Player:
                conts = ObjectPoolController.Instantiate(othermantalk);
                break;
            case BubbleType.Me:
                conts = ObjectPoolController.Instantiate(myselftalk);
                break;
            case BubbleType.System:
                conts = ObjectPoolController.Instantiate(systemtalk);
                break;
        }

        // GetStruct only stores the data; InitMe runs once the entry's Update sees a nonzero id.
        conts.GetComponent<FishingHistoryTalkPre>().GetStruct(fhs);
        FishingBarragePanelHistoryQueue.Instance.AddBarrageHistoryMessageToQ(conts);
    }
}
