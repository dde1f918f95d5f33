/*
 * Runs a static list of timers from one TimerHandler object, created by the first AddTimer call,
 * whose LateUpdate drives Reflash every frame. Reflash fires each timer whose Timeup is true and
 * queues spent ones for removal at the start of the next frame. Callers hold the string from a
 * timer's ToString, which RefreshTimer and RemoveTimer match against. Destroying the handler
 * clears both lists and lets AddTimer build a new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TimerManager
{

    private static int index = 0;
    private static uint globalID = 0;
    private static bool exist = false;
    private static bool isrunning = false;
    private static List<Timer> item = new List<Timer>();
    private static List<string> removerList = new List<string>();
    private static string oldTimeStamp;

    /// <summary>
    /// 增加一個定時器
    /// </summary>
    /// <param name="inSpan">間隔</param>
    /// <param name="inAction">回呼</param>
    /// <param name="inCount">共計呼叫次數 0 爲永久呼叫</param>
    /// <returns>定時器ID</returns>
    public static string AddTimer(float inSpan, TimerCallBack inAction, int inCount = 1)
    {
        if (!exist)
        {
            exist = true;
            GameObject go = new GameObject("TimerHandler");
            TimerHandler x = go.AddComponent<TimerHandler>();
            x.Reflash = Reflash;
            x.Destroyed = OnDestroy;
        }

        globalID++;

        string stamp;
        stamp = globalID.ToString();
        // globalID was just incremented, so stamp differs from the previous one and index falls
        // back to 0; e.g. globalID 3 after stamp "2" gives index 0 and passes "30" to the Timer.
        index = oldTimeStamp == null || oldTimeStamp == string.Empty || !stamp.Equals(oldTimeStamp) ? 0 : index + 1;
        oldTimeStamp = stamp;
        Timer timer = new Timer(inSpan, inAction, inCount, stamp + index);
        item.Add(timer);
        if (!isrunning && item.Count > 0)
        {
            isrunning = true;
        }

        return timer.ToString();
    }

    /// <summary>
    /// 重新載入計時器
    /// </summary>
    /// <param name="id">計時器標記</param>
    /// <param name="callBack">回呼</param>
    /// <param name="count">共計呼叫次數</param>
    /// <param name="span">間隔</param>
    public static void RefreshTimer(string id, TimerCallBack callBack, int count = 1, float span = -1) {
        item.ForEach((i) => {
            // Every timer whose ToString equals id is refreshed; if none match, nothing happens.
            if (i.ToString().Equals(id))
            {
                i.Refresh(span, callBack, count);
            }
        });
    }

    public static void RemoveTimer(string t)
    {
        item.RemoveAll((i) =>
        {
            if (i.ToString().Equals(t))
            {
                // Nulling the callback keeps it from firing even if Reflash's copied list still
                // reaches this timer later in the same frame.
                i.CallBack = null;
                return true;
            }
            return false;
        });
    }

    public static void RemoveAll()
    {
        if (item.Count <= 0)
        {
            return;
        }
        
        foreach (Timer i in item)
        {
            i.CallBack = null;
        }

        item.Clear();
    }

    static void Reflash()
    {
        if (!isrunning)
        {
            return;
        }

        // Removals queued on the previous frame are applied first; once the list is empty,
        // isrunning stays false until AddTimer sets it again.
        if (removerList.Count > 0)
        {
            removerList.ForEach((i) =>
            {
                RemoveTimer(i);
            });

            removerList.Clear();
            if (item.Count < 1)
            {
                isrunning = false;
            }
        }

        new List<Timer>(item).ForEach((i) =>
        {
            // Runs over a copy, so a callback may add or remove timers.
            if (i.Timeup())
            {
                if (i.CallBack != null)
                {
                    // The timer's Index is passed to the callback as an int.
                    i.CallBack((int)i.Index);
                }
                if (i.CallBack == null || i.Count == 0)
                {
                    // A timer without a callback, or one whose count is spent, is queued for removal.
                    removerList.Add(i.ToString());
                }
            }
        });
    }

    static void OnDestroy()
    {
        index = 0;
        exist = false;
        item.ForEach((i) =>
        {
            i.CallBack = null;
        });
        item.Clear();
        removerList.Clear();
    }
}
