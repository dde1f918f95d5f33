/*
 * Personal-room hall frame. It shows the room-card count, the challenge count and the player's
 * face, and opens the create-room, join-room and my-rooms frames. While shown, it listens for
 * currency changes and refreshes the room-card display with a short scale animation.
 * CheckBuyOrShareCard decides how the player gets more cards: a player who has already shared goes
 * straight to the shop, anyone else is offered a choice between sharing and buying. Sharing
 * listens for a single result: success notifies the server, while failure or cancel opens the
 * shop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using System;

public class FramePersonalHall : UGUIBaseFrame
{
    public Elem_Currency _elemRoomCardCount;
    public Elem_Currency _elemChallengeCount;
    public Elem_PlayerFace _elemPlayerFace;
    public Elem_MineLogFrame _frameLog;
    public override void OnFrameShow()
    {
        base.OnFrameShow();

        _elemChallengeCount.Init(Player.Instance.m_ExchangeNum);
        _elemRoomCardCount.Init(Player.Instance.currency[CurrencyType.RoomCard]);
        _elemPlayerFace.Init(Player.Instance.szNickName, Player.Instance.cbGender, Player.Instance.m_strFaceURL, null, true);

        // Undone in OnFrameHide, so changes are heard only while the hall is shown.
        Player.Instance.currency._event._eventOnChanged += _event__eventOnChanged;

        _frameLog.Init();
    }
    public override void OnFrameHide()
    {
        base.OnFrameHide();
        Player.Instance.currency._event._eventOnChanged -= _event__eventOnChanged;
    }
    private void _event__eventOnChanged(CurrencyType eResType, int nChangeOff, int nTotalValue)
    {
        // Only room-card changes update this display; other currency types are ignored.
        if (eResType == CurrencyType.RoomCard)
        {
            _elemRoomCardCount.Init(Player.Instance.currency[CurrencyType.RoomCard]);
            SmallAnimDecorateUtil.ScaleHint(_elemRoomCardCount._moneyValue.gameObject, 1.2f, 0.2f);
        }
    }
    public void OnBnClickBack()
    {
        SingletonMonoBehaviour<UGUIManager>.Instance.HideUI(frameId);
    }
    public void OnBnClickCreateRoom()
    {
        // The shown callback is empty; the opened frame sets itself up when it is shown.
        SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_FrameCreateRoom, (baseFrame) =>
        {

        });
    }
    public void OnBnClickJoinRoom()
    {
        SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_FrameInputRoomNum, (baseFrame) =>
        {

        });
    }
    public void OnBnClickMyRoomInfo()
    {
        SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_FrameMyRoomInfo, (baseFrame) =>
        {

        });
    }
    public void OnBnClickCardAdd()
    {
        CheckBuyOrShareCard(null);
    }
    /// <summary>
    /// The optional action runs just before the shop opens, on both shop paths, but not when the
    /// player chooses to share. FrameCreateRoom passes an action that closes itself.
    /// </summary>
    public void CheckBuyOrShareCard(Action actionBeforeOpenShop = null)
    {
        Debug.Log("<color=blue>[ToDo]判断今日是否分享过了</color>:");
        if (Player.Instance.m_bGainCardByShared)//今天分享过块，直接打开钻石商城
        {
            if (actionBeforeOpenShop != null)
            {
                actionBeforeOpenShop();
            }
            OpenShop();
        }
        else
        {
            // The first callback starts sharing; the second runs the optional action and then
            // opens the shop.
            FrameMessageBox.ShowMessageBox(
                UIControl_MessageBox.MessageBoxBtnMode.OKCancelBlank,
                "",
                Localization.GetValue("fenxiangfangka",LocaliztionLan.CN,true),
                "",
                Localization.GetValue("zhijiegoumai",LocaliztionLan.CN,true),
                Localization.GetValue("fenxiang",LocaliztionLan.CN,true),
                () =>
                {
                    SharePersonalRoom();
                },
                () =>
                {
                    if (actionBeforeOpenShop != null)
                    {
                        actionBeforeOpenShop();
                    }
                    OpenShop();
                });
        }
    }
    private void OpenShop()
    {
        // Closes this hall first, then looks for a UI_Hall in the scene; if none is found, only
        // the hall closes.
        OnBnClickBack();
        UI_Hall hall = UnityEngine.Object.FindObjectOfType<UI_Hall>();
        if (hall != null)
        {
            hall.m_Main.ClickRoomCard();
        }
    }
    private void SharePersonalRoom()
    {
        // The handler is attached just before sharing and removes itself when it runs, so each
        // share handles one result.
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnShareResultHandler += _event__eventOnShareResultHandler;
        // Builds the fixed query "pageType=2&pageParam=3" that is sent with the share content.
        string strMsg = string.Format("pageType={0}&pageParam={1}", 2, 3);
        SingletonMonoBehaviour<ShareManager>.Instance.ShareMWContent(Define.ShareTitle, string.Empty, strMsg);
    }

    private void _event__eventOnShareResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
    {
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnShareResultHandler -= _event__eventOnShareResultHandler;
        // The waiting dialog is hidden whatever the result.
        Global.Instance.Dialog.Hide(DialogType.Waiting);
        switch (state)
        {
            case cn.sharesdk.unity3d.ResponseState.Success:
                Debug.Log("<color=blue>[ToDo]发送服务器分享成功</color>:");
                
                // On success, the server is only sent a share-success message; this handler does
                // not change cards or the UI.
                Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.FriendShareRoomSuccess);

                break;
            case cn.sharesdk.unity3d.ResponseState.Fail:
            case cn.sharesdk.unity3d.ResponseState.Cancel:
                OpenShop();
                break;
            // Any other state does nothing beyond the dialog hide above.
            default:
                break;
        }
    }
}
