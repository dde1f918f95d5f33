/*
 * Screen that shows the end-of-game total scores and a button back to the lobby. Showing the frame
 * hooks up the button and fills up to five player items from the shared record manager's total
 * list. Hiding or destroying it unhooks the button and empties that list, so totals must be added
 * again before the next show.
 */
using DRAVOLIN;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DaAFriendRoomTotalRecord : DRAVOLIN.UI.UGUIBaseFrame
{

    public delegate void RecodeEvent();

    #region UI


    /// <summary>
    /// 返回大厅按钮
    /// </summary>
    public GameObject returnButton;

    /// <summary>
    /// 玩家数据集
    /// </summary>
    public List<DaAFriendRecodPlayerItem> _totalRecordItem;

    #endregion

    #region data

    private CMD_S_FriendTotalRecord _totalRecord;


    #endregion


    public RecodeEvent returnHall;

    public override void OnFrameShow()
    {
        base.OnFrameShow();
        RegisterEvent();
        ShowRecodeUI();
    }
    public override void OnFrameHide()
    {
        base.OnFrameHide();
        UnRegisterEvent();
        // Totals are cleared on hide as well as on destroy, so the next show only sees records
        // added after this point.
        Singleton<DaARecodDataManager>.Instance.ClearTotalDic();
    }
    public override void OnFrameDestroy()
    {
        base.OnFrameDestroy();
        UnRegisterEvent();
        Singleton<DaARecodDataManager>.Instance.ClearTotalDic();
    }

    public override void OnFrameLoad()
    {
        base.OnFrameLoad();
    }

    #region 注册UI事件

    void RegisterEvent()
    {
        EventTriggerListener.Get(returnButton.gameObject).onClick += ReturnHallEvent;
    }
    void UnRegisterEvent()
    {
        EventTriggerListener.Get(returnButton.gameObject).onClick -= ReturnHallEvent;

    }
    #endregion

    #region init

    /// <summary>
    /// 显示ui数据
    /// </summary>
    void ShowRecodeUI()
    {
        // Walks five fixed slots, so _totalRecordItem needs at least five entries. Slot i takes
        // total entry i in arrival order, and indexes past the stored count get the manager's
        // default record.
        for (int i = 0, count = 5; i < count; i++)
        {
            _totalRecord = Singleton<DaARecodDataManager>.Instance.GetRecodDataTotal(i);
            // A null item or a null record skips only that slot.
            if (null == _totalRecordItem[i])
            {
                continue;
            }
            if (null == _totalRecord)
            {
                continue;
            }
            _totalRecordItem[i].ShowTotalRecord(_totalRecord);
        }
    }



    #endregion

    #region event

    private void ReturnHallEvent(GameObject go)
    {
        // Any returnHall listener runs first, then the lobby request goes out whether or not a
        // listener is set.
        if (returnHall != null)
        {
            returnHall();
        }
        //大厅
        Singleton<DaAFriendSendData>.Instance.GameToHall();
    }
    #endregion
}
