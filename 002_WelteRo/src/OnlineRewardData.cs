/*
 * A lazily created singleton that holds the latest online-prize record and the countdown seconds
 * left in curTime. ReceiveOnlinePrizeRecord stores each record before invoking the single
 * listener, if there is one.
 */
using System;

public class OnlineRewardData
{
    public System.Action<CMD_GR_UserOnlinePrizeRecord> ReceiveOnLinePrizeRecordEvent;
    private static OnlineRewardData m_Instance;
    public CMD_GR_UserOnlinePrizeRecord m_PrizeRecord;
    public int curTime;
    public static OnlineRewardData Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new OnlineRewardData();
            }
            return m_Instance;
        }
    }

    public void ReceiveOnlinePrizeRecord(CMD_GR_UserOnlinePrizeRecord data)
    {
        m_PrizeRecord = data;
        if (ReceiveOnLinePrizeRecordEvent != null)
        {
            ReceiveOnLinePrizeRecordEvent(data);
        }
    }
}
