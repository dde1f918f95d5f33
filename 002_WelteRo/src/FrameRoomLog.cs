/*
 * Shows the per-round details of one room record. Init stores the requested index, sends the
 * detail request and shows a waiting dialog. When the detail event arrives, the dialog is hidden
 * and the list is rebuilt from the player's detail records. The share button captures the screen
 * area through the UI camera.
 */
using DRAVOLIN.UI;
using UnityEngine;

public class FrameRoomLog : UGUIBaseFrame
{
    public UIControl_List _lstLog;
    public Elem_RoomLogItem _prefabItem;
    public CaptureShareScreenAreaCom _capShareCom;
    public void Init(int nId)
    {
        // Removing the handler before adding it stops repeated Init calls from registering it
        // twice.
        Player.Instance.personalRoomData._event._eventOnFriendRoomRecordDetailGeted -= _event__eventOnFriendRoomRecordDetailGeted;
        Player.Instance.personalRoomData._event._eventOnFriendRoomRecordDetailGeted += _event__eventOnFriendRoomRecordDetailGeted;
        Debug.Log("<color=green>发送请求详细内容~~" + nId + "</color>");
        Player.Instance.personalRoomData.ReqRoomIndex = nId;
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.FriendRoomRecordDetail);
        Global.Instance.Dialog.Show(DialogType.Waiting, 0);
    }
    public override void OnFrameHide()
    {
        base.OnFrameHide();
        Player.Instance.personalRoomData._event._eventOnFriendRoomRecordDetailGeted -= _event__eventOnFriendRoomRecordDetailGeted;
    }
    private void _event__eventOnFriendRoomRecordDetailGeted()
    {
        Global.Instance.Dialog.Hide(DialogType.Waiting);
        RefreshList();
    }
    private void RefreshList()
    {
        _lstLog.ResetContent();
        for (int i = 0; i < Player.Instance.personalRoomData.lstRecordDetail.Count; i++)
        {
            DBR_GR_FriendRoomRecordDetail cell = Player.Instance.personalRoomData.lstRecordDetail[i];
            Elem_RoomLogItem item = _lstLog.CreateAndAddItem(_prefabItem) as Elem_RoomLogItem;
            // Rows are numbered from 1.
            item.Init(i + 1, cell);
        }
        // With more than 4 rows, the list is moved up by (n - 4 + 1) * 90; for example, 6 rows
        // give 2 and a y of 270. With 4 or fewer rows, the position is left unchanged.
        int nUnmber = Player.Instance.personalRoomData.lstRecordDetail.Count - 4;
        if (nUnmber > 0)
        {
            RectTransform rtfMine = _lstLog.transform.GetComponent<RectTransform>();
            rtfMine.anchoredPosition3D = new Vector3(0, (nUnmber + 1) * 90, 0);
        }
    }
    public void OnBnClickClose()
    {
        // Clears the rows before hiding, so the next Init starts from an empty list.
        _lstLog.ResetContent();
        SingletonMonoBehaviour<UGUIManager>.Instance.HideUI(frameId);
    }
    public void OnBnClickShare()
    {
        _capShareCom.LetsSmile(SingletonMonoBehaviour<UGUIManager>.Instance.cameraUI);
    }
}
