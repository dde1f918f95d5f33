/*
 * Row in the per-round record list that redraws itself when the scroll view raises
 * updateDataEvent. Every row subscribes, but a row reacts only when its GameObject name equals the
 * index passed. It then pulls that round from the shared record manager and hands each seat to its
 * player item.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单局战绩 / 更新玩家数据
/// </summary> 
public class DaAFriendRoomCurrentRecordItem : MonoBehaviour
{

    #region 更新玩家数据(每一小局)
    /// <summary>
    /// 局数
    /// </summary>
    public Text _round;
    /// <summary>
    /// 单局战绩推送
    /// </summary>
    public DaAFriendRecodeSrollRectUI _DaAFriendRecodeSrollRectUI;

    public List<DaAFriendRecodPlayerItem> currentPlayItem;

    private DaARecodDataCurrent dataCurrent;

    /// <summary>
    /// 更新玩家数据
    /// </summary>
    public void UpdatePlayerData(int indx)
    {
        // Name filter: a row named "3" handles indx 3 and ignores every other index.
        if (!string.Equals(this.gameObject.name,indx.ToString()))
        {
            return;
        }
        dataCurrent = Singleton<DaARecodDataManager>.Instance.GetRecodDataCurrent(indx);
        // Shows the stored round index plus one. A missing round gives the default round 1, which
        // appears as 2.
        _round.text = (dataCurrent._currentRound + 1).ToString();
        Debug.LogFormat("<color=red>战绩：更新玩家数据  indx  = {0}</color> + _round = {1} + name = {2}", indx,_round.text,this.gameObject.name);
        FontConfig.GetFont(2, (font) =>
        {
            _round.font = font;
        }, this);
        // Seats are refreshed only when the item count equals the seat count. A round with a
        // skipped seat (four entries against five items) leaves the old values on screen. Item i
        // reads seat key i, which needs the keys to run from 0 to count minus 1.
        if (currentPlayItem.Count == dataCurrent._playerDataDic.Count)
        {
            for (int i = 0, count = currentPlayItem.Count; i < count; i++)
            {
                currentPlayItem[i].OnSubUpdateData(indx, dataCurrent._playerDataDic[i]);
            }
        }
    }

    private void Awake()
    {
        // Subscribing here and unsubscribing in OnDestroy use the same null guard, so a row
        // without a scroll view never receives updates.
        if (null == _DaAFriendRecodeSrollRectUI)
        {
            return;
        }
        _DaAFriendRecodeSrollRectUI.updateDataEvent += UpdatePlayerData;
    }


    private void OnDestroy()
    {
        if (null == _DaAFriendRecodeSrollRectUI)
        {
            return;
        }
        _DaAFriendRecodeSrollRectUI.updateDataEvent -= UpdatePlayerData;
    }

    #endregion


}
