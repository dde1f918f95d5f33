/*
 * Runs the collapsible menu row of table buttons: each click raises its action and then collapses
 * the row with a vertical scale tween, and the up button expands it again. menuButtonDic maps the
 * four button kinds to their objects; Awake makes all four active and records the background
 * height and the grid cell height. ShowButton and HideButton keep menuHeight in step with the
 * visible buttons by adding or removing one cell and resize the background to match, and
 * game-state changes decide which buttons are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using DRAVOLIN;
using Debug = UnityEngine.Debug;

/// <summary>
/// 按钮行
/// </summary>
public class DaARoomMenu : MonoBehaviour
{
    public enum menuButton
    {
        _set,
        _standup,
        _dissmiss,
        _return,
    }
    
    /// <summary>
    /// Filled in Awake; ShowButton and HideButton ignore any kind that is not in it.
    /// </summary>
    private Dictionary<menuButton,GameObject> menuButtonDic = new Dictionary<menuButton, GameObject>();

    public RectTransform menubgRect;
    public GameObject _DownButton;
    public GameObject _UpButton;

    public GameObject _setObject;
    public GameObject _standUpObject;
    public GameObject _dissmissObject;
    public GameObject _returnObject;
    

    private float menuHeight ;
    private float cellSize;

    public System.Action _setAction;
    public System.Action _standUpAction;
    public System.Action _dissmissAction;
    public System.Action _returnAction;

    public System.Action _DownAction;
    public System.Action _UpAction;

    void Awake()
    {

        menuButtonDicInit();

    }

    /// <summary>
    /// 初始化字典数据
    /// </summary>
    private void menuButtonDicInit()
    {
        // Dictionary.Add throws on a duplicate key, so the map is cleared before the four entries
        // are added.
        menuButtonDic.Clear();

        // All four start active so the activeSelf checks in ShowButton and HideButton begin from a
        // known all-visible state that the recorded height stands for.
        _setObject.SetActive(true);
        _standUpObject.SetActive(true);
        _dissmissObject.SetActive(true);
        _returnObject.SetActive(true);

        menuButtonDic.Add(menuButton._set, _setObject);
        menuButtonDic.Add(menuButton._standup, _standUpObject);
        menuButtonDic.Add(menuButton._dissmiss, _dissmissObject);
        menuButtonDic.Add(menuButton._return, _returnObject);

        // Starting height for the cell arithmetic, e.g. height 400 with cell 100 becomes 200 after
        // two buttons are hidden.
        menuHeight = menubgRect.sizeDelta.y;
        cellSize = this.transform.GetComponent<GridLayoutGroup>().cellSize.y;
    }
	
	// Update is called once per frame
	void Update ()
    {

    }


    //向下按钮
    public void DownButtonEvent()
    {
        // The action runs even when the arrow buttons are missing; in that case the arrows and
        // tween are skipped.
        if (_DownAction != null)
            _DownAction();
        if (_DownButton == null || _UpButton == null)
            return;
        _DownButton.SetActive(false);
        _UpButton.SetActive(true);
        // Collapses the row by scaling Y to 0 over 0.2 seconds; UpButtonEvent restores scale 1
        // with the same timing.
        this.transform.DOScaleY(0,0.2f).SetEase(Ease.InCirc);
    }
    //向上按钮
    public void UpButtonEvent()
    {
        if (_UpAction != null)
            _UpAction();

        _DownButton.SetActive(true);
        _UpButton.SetActive(false);
        this.transform.DOScaleY(1,0.2f).SetEase(Ease.InCirc);
    }

    //设置
    public void SetClickEvent()
    {
        Debug.Log("<color=red>set</color>");
        if(_setAction!=null)
        _setAction();
        // Every menu click collapses the row after raising its action.
        DownButtonEvent();
    }
    //站起
    public void StandUpClickEvent()
    {
        Debug.Log("<color=red>StandUp</color>");
        if (_standUpAction != null)
            _standUpAction();
        DownButtonEvent();
    }
    //解散牌桌
    public void DissMissClickEvent()
    {
        Debug.Log("<color=red>DissMiss</color>");
        if (_dissmissAction != null)
            _dissmissAction();
        DownButtonEvent();
    }
    //返回
    public void ReturnClickEvent()
    {
        Debug.Log("<color=red>Return</color>");
        if (_returnAction != null)
            _returnAction();
        DownButtonEvent();

    }

    public void _event__eventOnGameState(PersonalRoomData.PersonalGameState state)
    {
        Debug.LogFormat("<color=red>更新菜单栏状态  state = {0}</color>",state.ToString());
        // Playing shows only dismiss, while Prepare and Init show only return; stand-up is hidden
        // in both, and any other state leaves the buttons as they are.
        switch (state)
        {
            case PersonalRoomData.PersonalGameState.Playing:
                ShowButton(menuButton._dissmiss);
                HideButton(menuButton._return);
                HideButton(menuButton._standup);
                break;
            case PersonalRoomData.PersonalGameState.Prepare:
            case PersonalRoomData.PersonalGameState.Init:
                {
                    ShowButton(menuButton._return);
                    HideButton(menuButton._standup);
                    HideButton(menuButton._dissmiss);
                }
                break;
        }
    }

    /// <summary>
    /// 隐藏menuButton
    /// </summary>
    /// <param name="button"></param>
    public void HideButton(menuButton button)
    {
        if(!menuButtonDic.ContainsKey(button))
        {
            return;
        }
        // Skipping an already hidden button keeps menuHeight from being reduced twice for it.
        if(!menuButtonDic[button].activeSelf)
        {
            return;
        }
        menuButtonDic[button].SetActive(false);

        //更新menu UI
        menuHeight -= cellSize;

        UpDateMenuUI();

    }

    /// <summary>
    /// 显示menuButton
    /// </summary>
    /// <param name="button"></param>
    public void ShowButton(menuButton button)
    {
        if (!menuButtonDic.ContainsKey(button))
        {
            return;
        }
        // Skipping an already visible button keeps menuHeight from growing twice for it.
        if(menuButtonDic[button].activeSelf)
        {
            return;
        }
        menuButtonDic[button].SetActive(true);

        //更新menu UI
        menuHeight += cellSize;

        UpDateMenuUI();
    }

    /// <summary>
    /// 显示menu UI
    /// </summary>
    private void UpDateMenuUI()
    {
        if (menuButtonDic.Count <= 0) { return; }
        // A non-positive height leaves the background unchanged, e.g. 400 with cell 100 and all
        // four hidden gives 0, so the last size of 100 stays.
        if (menuHeight <= 0) { return; }
        float tmpWidth = menubgRect.sizeDelta.x;

        //更新大小
        menubgRect.sizeDelta = new Vector2(tmpWidth, menuHeight);
    }
}
