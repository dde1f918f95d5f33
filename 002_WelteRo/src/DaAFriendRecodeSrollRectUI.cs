/*
 * Builds the scrolling list of per-round records, one row per round. ShowCurrentRecodeContent
 * clones the _playerItem template under the content transform for a round that has no row yet. It
 * then raises updateDataEvent with that round so a listener can fill the new row. Rows are kept in
 * creation order in payerMessageItemList, whose count is how many rows exist, and they are
 * reordered so the newest comes first. Requests are acted on only while recodType is CurrentRecod.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class DaAFriendRecodeSrollRectUI : MonoBehaviour {

    /// <summary>
    /// ShowCurrentRecodeContent logs and returns unless this is CurrentRecod.
    /// </summary>
    public RecodType recodType;

    /// <summary>
    /// Called with the round index right after its row is created; that row is the last entry of
    /// payerMessageItemList.
    /// </summary>
    public Action<int> updateDataEvent;

    public Action<int> resetEvent;

    public GameObject _playerItem;

    public int _itemCount;

    public RectTransform _RecodContentTranform;
    //滑动的顺序出现
    List<GameObject> payerMessageItemList = new List<GameObject>();

    public Color _lowScoreColor;
    public Color _topScoreColor;

	public enum RecodType
	{
		CurrentRecod,
		TotalRecod
	}

    public  GameObject item
    {
        get
        {
            return _playerItem;
        }
    }

    //当前玩家的房间号 和 总共打了多少局
    public string text;

    /// <summary>
    /// 滑动数据显示
    /// </summary>
    /// <param name="round"></param>

    public void ShowCurrentRecodeContent(int round)
    {
        if (round < 0)
        {
            Debug.LogFormat("<color=red>战绩类型不对</color> round = {0}", round);
            return;
        }

        if (recodType != RecodType.CurrentRecod)
        {
            Debug.LogFormat("<color=red>战绩类型不对</color> recodType = {0}", recodType.ToString());
            return;
        }	

        // The row count is the only check. With 3 rows, round 2 returns here and round 3 adds a
        // fourth row. Round 5 with 3 rows would add a single row named "5".
        if (round >= 0 && round < payerMessageItemList.Count)
        {
            return;
        }
        else if(round >= payerMessageItemList.Count)
        {
            AddChildItem(round);
            Debug.LogFormat("<color=red>战绩：添加子物体  round  = {0}</color> + {1}",round,Time.time);
            if (updateDataEvent != null)
            {
                updateDataEvent(round);
            }
        }
    }

    /// <summary>
    /// then  add  a item 
    /// </summary>
    private void AddChildItem(int round)
    {
        GameObject tempItem = GameObject.Instantiate(item);
        tempItem.transform.SetParent(_RecodContentTranform.transform, false);
        tempItem.name = round.ToString();
        tempItem.transform.localScale = Vector3.one;
        tempItem.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

        payerMessageItemList.Add(tempItem);
        tempItem.SetActive(true);
        //最新消息显示最上面
        int tempPayerMessageCount = payerMessageItemList.Count;
        // Sibling indices are assigned in reverse creation order: with 3 items, the newest gets 1,
        // the middle one 2 and the oldest 3, so newer rows sit earlier.
        for (int i = tempPayerMessageCount - 1; i >= 0; i--)
        {
            payerMessageItemList[i].transform.SetSiblingIndex(tempPayerMessageCount - i);
        }
    }

    /// <summary>
    /// 超过4个人时更改区域
    /// </summary>
    void UpdateScrollViewArea()
    {
        // Sizes the content for _itemCount rows. Up to 4 rows, the height stays 338 and the offset
        // is (_itemCount / 2) * 100 in integer division, so 3 gives 100. Above 4 rows, the height
        // is (_itemCount - 1) * 92 and the offset is (_itemCount - 4) / 2 * 100, so 6 gives height
        // 460 and offset 100. The width is fixed at 862.
        var posY = 0f;
        var h = 338f;

        if (_itemCount > 4)
        {
            posY = (_itemCount - 4f) / 2f * 100f;
            h = (_itemCount - 1) * 92;
        }
        else
        {
            posY = (_itemCount / 2) * 100;

        }


        _RecodContentTranform.sizeDelta = new Vector2(862f, h);
        _RecodContentTranform.anchoredPosition3D = new Vector3(0, posY, 0);
    }

}
