/*
 * Lets the player pick a game scene, shows that scene's room settings panel, checks the room-card
 * balance and then runs the create-room network sequence. Init builds one toggle per scene id, and
 * each toggle reports its id to OnToggle. ShowConfigContent then hides the previous panel and
 * shows the chosen one, loading its prefab only the first time and caching it in _dictContent.
 * OnBnClickCreate either sends the player to share or buy cards, or hands the click to the shown
 * panel. While the frame is shown, a logon-finished event triggers Send_CreateRoom, and a
 * successful create-room result triggers Send_EnterRoom, in that order.
 */
using DRAVOLIN.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FrameCreateRoom : UGUIBaseFrame
{
    public UIControl_List _lstToggle;
    public Elem_RoomCreateToggle _prefabToggle;
    public Transform _contentRoot;
    public Text _lbCurCardNum;
    /// <summary>
    /// Holds the loaded settings panels, keyed by scene id. Entries are added only in the
    /// prefab-load callback and are never removed here, so a scene's panel is created once and then
    /// reused.
    /// </summary>
    private Dictionary<int, Elem_RoomConfigContentBase> _dictContent = new Dictionary<int, Elem_RoomConfigContentBase>();
    /// <summary>
    /// -1 means no panel has been chosen yet. Every ContainsKey check on it fails, so hiding and
    /// creating do nothing until a toggle picks a scene.
    /// </summary>
    private int _nCurShowSceneId = -1;
    public override void OnFrameShow()
    {
        base.OnFrameShow();
        // Each subscription here is undone in OnFrameHide, so these handlers run only while the
        // frame is shown.
        RoomResolveData.Instance._event._eventOnLogonFinish += _event__eventOnLogonFinish;
        Player.Instance.personalRoomData._event._eventOnCreateRoom += _event__eventOnCreateRoom;
        Player.Instance.personalRoomData._event._eventOnSharePersonalResult += _event__eventOnSharePersonalResult;
        RefreshCardNum();
    }

    private void _event__eventOnSharePersonalResult(int nRes, int nRoomCard)
    {
        RefreshCardNum();
    }
    public override void OnFrameHide()
    {
        Debug.Log("<color=green>CreateRoomFrameHide:" + evleren.ToolsUseful.GetStackInfo() + "</color>");
        base.OnFrameHide();
        RoomResolveData.Instance._event._eventOnLogonFinish -= _event__eventOnLogonFinish;
        Player.Instance.personalRoomData._event._eventOnCreateRoom -= _event__eventOnCreateRoom;
        Player.Instance.personalRoomData._event._eventOnSharePersonalResult -= _event__eventOnSharePersonalResult;
        // Only calls OnHide on the current panel; unlike ShowConfigContent, it leaves the panel's
        // GameObject active.
        if (_dictContent.ContainsKey(_nCurShowSceneId))
        {
            _dictContent[_nCurShowSceneId].OnHide();
        }
    }
    private void _event__eventOnLogonFinish(int nRes, string strDesc)
    {
        Debug.Log("<color=blue>[ToDo]登录房间成功, 发送创建房间</color>:");
        // The player's scene id is set from the current selection before OnSetGameClientKernel and
        // Send_CreateRoom run.
        Player.Instance.m_SceneID = _nCurShowSceneId;
        RoomResolveData.Instance.OnSetGameClientKernel();
        Player.Instance.personalRoomData.ConnectRoomByPersonal = true;
        Player.Instance.personalRoomData.Send_CreateRoom();
    }

    private void _event__eventOnCreateRoom(int nRes, string strErrorInfo, int nRoomCode)
    {
        // Only a result of 1 counts as success; any other value closes the dialog and shows the
        // server's error text.
        if (nRes == 1)
        {
            Player.Instance.m_SceneID = _nCurShowSceneId;
            RoomResolveData.Instance.Send_EnterRoom(0, true);
        }
        else
        {
            Global.Instance.Dialog.Hide(DialogType.None);
            // When the message box's OK is pressed, the player's scene is reset to the hall and
            // the network connection is closed.
            FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OK, strErrorInfo, () =>
            {
                Player.Instance.m_SceneID = Define.m_SceneID_Hall;
                Global.Instance.NetworkManager.Close();
                Debug.Log("<color=green>[log]</color>---关闭链接");
            },
                null, null, false, true);
        }

    }

    // Use this for initialization
    void Start()
    {
        Init(606);
    }
    public void Init(params int[] SceneIds)
    {
        // Clears old toggles first, so calling Init again replaces the list; a null or empty
        // argument leaves the list empty.
        _lstToggle.ResetContent();
        if (SceneIds == null || SceneIds.Length == 0) { return; }
        for (int i = 0; i < SceneIds.Length; i++)
        {
            Elem_RoomCreateToggle item = _lstToggle.CreateAndAddItem(_prefabToggle) as Elem_RoomCreateToggle;
            // Only the first toggle gets true as its initial state; each toggle passes its own
            // scene id to OnToggle.
            item.Init(SceneIds[i], i == 0 ? true : false, OnToggle);
        }
    }
    public void OnBnClickClose()
    {
        SingletonMonoBehaviour<UGUIManager>.Instance.HideUI(frameId);
    }
    public void OnBnClickCreate()
    {
        // If no panel is shown (none chosen, no config, or its load has not finished), the click
        // is ignored.
        if (!_dictContent.ContainsKey(_nCurShowSceneId)) { return; }
        // Compares the balance with the panel's requirement, e.g. a balance of 2 and a requirement
        // of 3 is short. A player who has not shared yet goes straight to the share-or-buy prompt;
        // one who has shared is first asked to confirm in an OK/Cancel box.
        if (Player.Instance.currency[CurrencyType.RoomCard] < _dictContent[_nCurShowSceneId].GetNeedRoomCard())
        {
            if (!Player.Instance.m_bGainCardByShared)
            {
                OpenShareGainCardMessageBox();
            }
            else
            {
                FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OKCancel, Localization.GetValue("shifougoumaifangka", LocaliztionLan.CN, true), OpenShareGainCardMessageBox);
            }
        }
        else
        {
            _dictContent[_nCurShowSceneId].OnBnClickCreate();
        }
    }
    private void OnToggle(int nSceneId)
    {
        // Choosing the scene already shown is ignored, so its panel is neither reloaded nor shown
        // again.
        if(_nCurShowSceneId == nSceneId)
        {
            return;
        }
        Debug.Log("<color=green>[log]</color>---" + nSceneId + " Is Toggle True !!!!");
        ShowConfigContent(nSceneId);

    }
    private void ShowConfigContent(int nSceneId)
    {
        // The old panel is hidden and deactivated before the id changes.
        if (_dictContent.ContainsKey(_nCurShowSceneId))
        {
            _dictContent[_nCurShowSceneId].OnHide();
            _dictContent[_nCurShowSceneId].gameObject.SetActive(false);
        }
        // The id is updated before the config checks. If the config is missing, no panel is shown
        // for that id and the create button does nothing.
        _nCurShowSceneId = nSceneId;

        if (!GameHallPrefabConfig.dic.ContainsKey(nSceneId))
        {
            Debug.LogWarning("<color=orange>[Warning]</color>---找不到SceneId的" + nSceneId + "的配置");
            return;
        }
        GameHallPrefabConfig config = GameHallPrefabConfig.dic[nSceneId];

        // A prefabPersonalContent value of exactly one character is treated as unset, and nothing
        // is shown.
        if (config.prefabPersonalContent.Length == 1)
        {
            Debug.LogWarning("<color=orange>[Warning]</color>---没有配置SceneId的" + nSceneId + "的prefabPersonalContent");
            return;
        }
        if (!_dictContent.ContainsKey(nSceneId))
        {
            try
            {
                // On the first visit, the load callback parents the panel under _contentRoot,
                // initializes it, caches it and shows it; later visits take the else branch and
                // reuse the cached panel.
                Loader.Instance.LoadPrefab(config.moduleName, config.prefabPersonalContent,
                (GameObject item) =>
                {
                    item.transform.SetParent(_contentRoot, false);
                    Elem_RoomConfigContentBase script = item.GetComponent<Elem_RoomConfigContentBase>();
                    script.Init(nSceneId);
                    _dictContent.Add(nSceneId, script);
                    OnLoadedShowConfigContent(nSceneId);
                }, null, true);
            }
            catch (Exception e)
            {
                // An exception thrown during the LoadPrefab call is logged with the module and
                // prefab names and is not passed on.
                Debug.LogWarning("<color=red>[Warning]</color>---" + e.Message + ":" + config.moduleName + "下面找不到" + config.prefabPersonalContent);
            }
        }
        else
        {
            OnLoadedShowConfigContent(nSceneId);
        }
    }
    private void OnLoadedShowConfigContent(int nSceneId)
    {
        _dictContent[nSceneId].gameObject.SetActive(true);
        _dictContent[nSceneId].OnShow();
    }
    private void RefreshCardNum()
    {
        // The localized text is used as a format string, with the room-card count filling {0}.
        _lbCurCardNum.text = string.Format(Localization.GetValue("xianyoufangka", LocaliztionLan.CN, true), Player.Instance.currency[CurrencyType.RoomCard]);
    }
    /// <summary>
    /// Static, so other frames can call it as well. It needs the personal hall frame to exist and
    /// only logs a warning if it does not; the callback closes the create-room frame before the
    /// shop opens.
    /// </summary>
    public static void OpenShareGainCardMessageBox()
    {
        FramePersonalHall hall = SingletonMonoBehaviour<UGUIManager>.Instance.GetFrame(UGUIFrameID.ID_FramePersonalHall) as FramePersonalHall;
        if (hall == null)
        {
            Debug.LogWarning("<color=orange>[Warning]</color>---没有打开ID_FramePersonalHall！！！！");
            return;
        }
        hall.CheckBuyOrShareCard(() =>
        {
            SingletonMonoBehaviour<UGUIManager>.Instance.HideUI(UGUIFrameID.ID_FrameCreateRoom);
        });
    }
}
