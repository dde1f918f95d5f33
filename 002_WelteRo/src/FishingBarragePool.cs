/*
 * Reuses barrage items. GetABarageFromPool takes an idle item if one is queued, or instantiates
 * BarragePrefab, then parents it under Canvastrans and calls Show with the text, the color, 25 and
 * SpawnBarragePosEnum.Full. EnqueueABarrageToPool deactivates an item and puts it back for reuse.
 * Awake makes the scene component the singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DRAVOLIN.UI;

public class FishingBarragePool : MonoBehaviour
{
    //弹幕队列
    Queue<GameObject> BarrageQueue = new Queue<GameObject>();
    //弹幕预制体
    public GameObject BarragePrefab;

    public Transform Canvastrans;

    private static FishingBarragePool _instance;

    private int idcount;
    void Awake()
    {
        // Replaces any earlier Instance, so later calls reach the scene component that has the
        // prefab and canvas set.
        FishingBarragePool.Instance = this;
    }

    public static FishingBarragePool Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new FishingBarragePool();
            }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    /// <summary>
    /// 获得一个弹幕
    /// </summary>
    public void GetABarageFromPool(string _strContent
        , Color BarrageColor)
    {
        if (BarrageQueue.Count != 0)
        {

            // The item is configured first and dequeued only after Show returns.
            GameObject bra = BarrageQueue.Peek();
            bra.SetActive(true);
            bra.transform.parent = Canvastrans;
            FishingBarrageItem fbi = bra.GetComponent<FishingBarrageItem>();
            fbi.Show(_strContent, BarrageColor, 25, SpawnBarragePosEnum.Full);
            BarrageQueue.Dequeue();
        }
        else
        {
            GameObject bra = GameObject.Instantiate(BarragePrefab);
            // Only newly made items take an id; idcount starts at 0, so the first two get 0 and 1,
            // and reused items keep the id they already have.
            bra.GetComponent<FishingBarrageItem>().id = idcount++;
            bra.SetActive(true);
            bra.transform.parent = Canvastrans;
            FishingBarrageItem fbi = bra.GetComponent<FishingBarrageItem>();
            fbi.Show(_strContent, BarrageColor, 25, SpawnBarragePosEnum.Full);
        }
    }

    /// <summary>
    /// The item is deactivated but keeps its parent until GetABarageFromPool reparents it.
    /// </summary>
    public void EnqueueABarrageToPool(GameObject go)
    {
        go.gameObject.SetActive(false);
        BarrageQueue.Enqueue(go);
    }

}
