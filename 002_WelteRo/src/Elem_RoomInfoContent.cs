/*
 * Shows the local player's created and joined room records, fetched from the hall server in two
 * chained requests. Init clears the lists and asks for created records; when those arrive, an
 * event handler asks for joined records, and the joined-records event rebuilds the lists from both
 * dictionaries. Handlers are attached in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_RoomInfoContent : MonoBehaviour
{
    public Elem_RoomInfoListBase _lstNewInfo;
    public Elem_RoomInfoListBase _lstMineOpenInfo;
    public Elem_RoomInfoListBase _lstMineJoinedInfo;
    public Transform _trListNone;           //没有列表时的提示

    static int nTestId1 = 0;
    static int nTestId2;
    static int nTestId3;

    /// <summary>
    /// Cleared by OnClose so records arriving after the panel closes add no lines.
    /// </summary>
    bool _roominfoUIIsShow = true;

    void Awake()
    {
        Player.Instance.personalRoomData._event._eventOnFriendRoomCreatedRecordGeted += _event__eventOnFriendRoomCreatedRecordGeted;//收到新建房间的房间记录事件监听
        Player.Instance.personalRoomData._event._eventOnFriendRoomJoinedRecordGeted += _event__eventOnFriendRoomJoinedRecordGeted;//收到加入房间的房间记录事件监听
    }

    void OnDestroy()
    {
        Player.Instance.personalRoomData._event._eventOnFriendRoomCreatedRecordGeted -= _event__eventOnFriendRoomCreatedRecordGeted;
        Player.Instance.personalRoomData._event._eventOnFriendRoomJoinedRecordGeted -= _event__eventOnFriendRoomJoinedRecordGeted;
    }

    void _event__eventOnFriendRoomJoinedRecordGeted()
    {
        RefreshList();
    }

    void _event__eventOnFriendRoomCreatedRecordGeted()
    {
        // The joined list is requested only after the created list arrives, so RefreshList runs
        // after both replies.
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.FriendRoomJoinedRecord);
    }

    void RefreshList()
    {
        int nCreatedCount = Player.Instance.personalRoomData.DictCreatedRecord.Count;
        int nJoindCount = Player.Instance.personalRoomData.DictRecordJoined.Count;
        // The empty-list hint stays visible only when both dictionaries are empty.
        if (nCreatedCount==0 && nJoindCount==0)
        {
            _trListNone.gameObject.SetActive(true);
        }
        else
        {
            _trListNone.gameObject.SetActive(false);
        }

        // The new-rooms list is only reinitialised here; no lines are added to it.
        _lstNewInfo.Init();

        //我的开启
        _lstMineOpenInfo.Init();
        evleren.ToolsUseful.TravelDict<int, DBR_GR_FriendRoomCreateRecord>(Player.Instance.personalRoomData.DictCreatedRecord, item =>
        {
            if (!_roominfoUIIsShow)
            {
                return;
            }
            _lstMineOpenInfo.AddNewLine(item.dwKindID, item.dwRoomCode);
        });

        //我的加入
        _lstMineJoinedInfo.Init();
        evleren.ToolsUseful.TravelDict<int, DBR_GR_FriendRoomJoinRecord>(Player.Instance.personalRoomData.DictRecordJoined, item =>
        {
            if (!_roominfoUIIsShow)
            {
                return;
            }
            _lstMineJoinedInfo.AddNewLine(item.dwKindID, item.dwRoomCode);
        });
    }


    public void Init()
    {
        _roominfoUIIsShow = true;



        // The hint is shown until the refresh after the replies decides otherwise.
        _trListNone.gameObject.SetActive(true);

        Debug.Log("<color=green>发送获取创建的房间列表</color>");
        _lstNewInfo.Clear();
        _lstMineOpenInfo.Clear();
        _lstMineJoinedInfo.Clear();
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.FriendRoomCreatedRecord);
    }

    public void OnClose()
    {
        _roominfoUIIsShow = false;
        Debug.Log("<color=green>界面关闭</color>");
    }

    
    void Update()
    {
    }

}
