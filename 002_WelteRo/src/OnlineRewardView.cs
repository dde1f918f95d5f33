/*
 * Shows the countdown for the online reward chest. Start either requests the prize record, when no
 * countdown is stored, or resumes from OnlineRewardData.curTime. A received record then hides the
 * view, starts a countdown or shows the open button. A one-second timer calls Reflash, which
 * writes the remaining seconds back to curTime so that a new view can resume from them. Pressing
 * Open clears the countdown and requests the prize.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 在线奖励
/// </summary>
public class OnlineRewardView : MonoBehaviour 
{
    private static int index = 0;
    private static bool started = false;
    public int allTime = 0;
    string timer;
    GameObject open;
    GameObject close;
    Text time;
    void Awake()
    {
        open = transform.FindChild("Open").gameObject;
        open.SetActive(false);
        time = transform.FindChild("Text").GetComponent<Text>();
        EventTriggerListener.Get(open).onClick= GetReward;
        // Assigned with = rather than +=, so only the latest view receives records; OnDestroy sets
        // it back to null.
        OnlineRewardData.Instance.ReceiveOnLinePrizeRecordEvent = OnReceiveOnLinePrizeRecord;
    }

    void Start()
    {
        if (OnlineRewardData.Instance.curTime == 0)
        {
            RoomResolveData.Instance.OnlySendHead(2, (int)SUBGPConstants.SUB_GR_I_GET_ONLINE_PRIZE_RECORD);
        }
        else
        {
            allTime = OnlineRewardData.Instance.curTime;
            timer= TimerManager.AddTimer(1f, Reflash,allTime);
            time.text = FormatTime(OnlineRewardData.Instance.curTime);
            RoomResolveData.Instance.RecordMsg("宝箱剩余时间  = " + OnlineRewardData.Instance.curTime);
        }
    }

    void OnReceiveOnLinePrizeRecord(CMD_GR_UserOnlinePrizeRecord record)
    {
        // In the Scene_OftenGame scene type a record changes nothing, and the reward effect is not
        // shown either.
        if (Player.Instance.m_SceneType == (int)SceneType.Scene_OftenGame)
        {
            return;
        }
        // dwPrizeOver 1 hides the chest. Otherwise a positive dwLeaveTimes starts a countdown, and
        // 0 shows the open button at once.
        if (record.dwPrizeOver == 1)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
            if (record.dwLeaveTimes > 0)
            {
                this.gameObject.SetActive(true);
                allTime = record.dwLeaveTimes;
                time.text = FormatTime(allTime);
                timer = TimerManager.AddTimer(1f, Reflash, allTime);
                open.SetActive(false);
            }
            else
            {
                time.text = string.Empty;
                allTime = 0;
                open.SetActive(true);
            }
        }
        if (record.dwGetScore > 0)
        {
            List<ProduceIconData> list = new List<ProduceIconData>();
            ProduceIconData icon = new ProduceIconData(ProduceIconType.jingbi, record.dwGetScore);
            list.Add(icon);
            Global.Instance.NumList.ShowRewardEffect(this.transform.parent.parent.parent, list, null);
        }
    }

    void OnDestroy()
    {
        TimerManager.RemoveTimer(timer);
        OnlineRewardData.Instance.ReceiveOnLinePrizeRecordEvent = null;
    }

    void Reflash(int count)
    {
        // Remaining time is allTime minus count: with allTime 90 and count 30, curTime becomes 60
        // and shows as 01:00.
        OnlineRewardData.Instance.curTime = allTime - count;
        time.text = FormatTime(OnlineRewardData.Instance.curTime);
        if (OnlineRewardData.Instance.curTime < 0)
        {
            OnlineRewardData.Instance.curTime = 0;
        }
        // Once count reaches allTime, the chest can be opened and the timer is removed.
        if (count >= allTime)
        {
            allTime = 0;
            open.SetActive(true);
            time.text = string.Empty;
            TimerManager.RemoveTimer(timer);
        }
    }

    /// <summary>
    /// Pads minutes and seconds to two digits without wrapping into hours: 75 gives 01:15 and 3725
    /// gives 62:05.
    /// </summary>
    string FormatTime(int second)
    {
        string minute = (second / 60).ToString();
        minute = second / 60 < 10 ? "0" + minute: minute;
        string miao = (second % 60).ToString();
        miao = second % 60 < 10 ? "0" + miao : miao;
        return minute.ToString()+":"+miao.ToString();
    }

    void GetReward(GameObject obj)
    {
        // The local countdown is cleared before the request, so a new view's Start asks the server
        // again.
        allTime = 0;
        OnlineRewardData.Instance.curTime = 0;
        open.SetActive(false);
        RoomResolveData.Instance.OnlySendHead(2, (int)SUBGPConstants.SUB_GR_I_ONLINE_PRIZE_GET);
    }
}
