/*
 * Keeps the history entries as a lazily created plain C# singleton queue holding at most 30
 * objects in arrival order. Each addition raises AddHistoryMessageEvent, and each eviction of the
 * oldest entry raises RemoveHistoryMessageEvent. The queue only keeps references; destroying the
 * objects is left to whoever listens for removals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DRAVOLIN.UI;

public class FishingBarragePanelHistoryQueue
{
    public delegate void AddHistoryMessageToContent(GameObject t);

    public delegate void RemoveHistoryMessageToContent();
    /// <summary>
    /// Both events are invoked directly, so a listener must be subscribed before entries are added
    /// or removed.
    /// </summary>
    public event AddHistoryMessageToContent AddHistoryMessageEvent;
    public event RemoveHistoryMessageToContent RemoveHistoryMessageEvent;

    public static FishingBarragePanelHistoryQueue _instance;
    public Queue<GameObject> BarrageHistoryqueue = new Queue<GameObject>();

    public static FishingBarragePanelHistoryQueue Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new FishingBarragePanelHistoryQueue();
            }
            return _instance;
        }

        set
        {
            _instance = value;
        }
    }

    public void AddBarrageHistoryMessageToQ(GameObject _tHistory)
    {

        // At 30 entries the oldest is removed before the new one is added. For the 31st message
        // the count goes 30 → 29 → 30, so it never grows past 30.
        if (GetTheBarrageHistoryMessageQCount() >= 30)
        {
            RemoveBarrageHistoryMessageFromQ();
            BarrageHistoryqueue.Enqueue(_tHistory);
            AddHistoryMessageEvent(_tHistory);
        }
        else
        {
            BarrageHistoryqueue.Enqueue(_tHistory);
            AddHistoryMessageEvent(_tHistory);
        }
    }

    public void ClearTheData()
    {
        // Empties the queue only; it raises no removal events and destroys no objects.
        BarrageHistoryqueue.Clear();
    }

    public void RemoveBarrageHistoryMessageFromQ()
    {
        // Drops the oldest reference and tells the listener to remove the matching object from the
        // panel.
        BarrageHistoryqueue.Dequeue();
        RemoveHistoryMessageEvent();

    }
    public int GetTheBarrageHistoryMessageQCount()
    {
        return BarrageHistoryqueue.Count;

    }

}
