/*
 * A polled interval timer. Callers check Timeup, which reports each elapsed span, counts firings
 * in Index and limits them by Count; the callback is stored but not invoked here.
 */
using System; 
using UnityEngine;

internal class Timer
{
    public uint Index { get; private set; }//回调所用的数据索引
    public int Count { get; private set; }//计时器触发次数
    private float span;//定时器的时间间隔
    private float bornTime; //定时器的出生时间
    public TimerCallBack CallBack;
    private string timeStamp;
    /// <summary>
    /// 定时器
    /// </summary>
    /// <param name="inSpan">定时器的时间间隔</param>
    /// <param name="inCallBack">执行的回调逻辑</param>
    /// <param name="inCount">定时器触发的次数</param>
    public Timer(float inSpan, TimerCallBack inCallBack, int inCount = 1, string inTimeStamp = "")
    {
        Index = 0;
        timeStamp = inTimeStamp;
        // Count -1 means repeat forever and 0 means never fire. Any value below -1 is clamped to
        // 0.
        Count = inCount < -1 ? 0 : inCount;
        span = inSpan;
        CallBack = inCallBack;
        bornTime = Time.realtimeSinceStartup;
    }
    /// <summary>
    /// 刷新定时器
    /// </summary>
    public void Refresh(float inSpan, TimerCallBack inCallBack, int inCount)
    {
        Index = 0; 
        // A span of -1 keeps the previous interval.
        span = inSpan == -1 ? span : inSpan;
        Count = inCount < -1 ? 0 : inCount;
        CallBack = inCallBack;
        bornTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 判断定时器是否触发
    /// </summary>
    /// <returns>定时器设定时间完成时返回true</returns>
    public bool Timeup()
    {
        if (Count != 0 && (Time.realtimeSinceStartup - bornTime >= span))
        {
            Index += 1;
            //infinity flag
            if (Count != 0 && Count != -1)
            {
                Count -= 1;
            }
            // The next interval starts at the moment of this check, not at the scheduled time, so
            // late polling delays later firings. For example, Count 2 fires twice, then stays 0.
            bornTime = Time.realtimeSinceStartup;
            return true;
        }
        return false;
    }
    public override string ToString()
    {
        return timeStamp;
    }
}
