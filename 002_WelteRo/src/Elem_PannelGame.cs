/*
 * Builds the lobby strip of game icons from the player's game list, resizes the strip, and opens a
 * game's hall when an icon is clicked. Init clears the strip, then loads one icon prefab per game
 * kind that has a GameHallPrefabConfig entry. The Update_FreshLayoutCheck coroutine waits until
 * the strip holds as many children as _nTriggerFreshLayoutRectCount, which Init sets and lowers
 * for each item that cannot be shown. Clicking an icon loads the hall prefab for that scene once
 * and caches it in m_HallList, downloads room-button data if none is held yet, and then either
 * enters the mode at once or leaves it to run after the room list arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Elem_PannelGame : MonoBehaviour
{
    public Transform m_GameListParent;
    private CanvasGroup _cg;
    public CanvasGroup cg
    {
        get
        {
            if (_cg == null)
            {
                // The CanvasGroup is looked up on first access and kept, so later reads reuse it.
                _cg = evleren.ToolsUseful.DefaultGetComponent<CanvasGroup>(gameObject);
            }
            return _cg;
        }
    }
    private GameMainWindowModule _mainModule;
    /// <summary>
    /// Hall instances keyed by scene id, filled by AddOtherHallPrefab; one entry per id, which
    /// later loads replace rather than duplicate.
    /// </summary>
    private Dictionary<int, Hall_Base> m_HallList = new Dictionary<int, Hall_Base>();

    private Hall_Base.ClickBtnEvent _actionClickRoom;
    private Hall_Base.ClickBtnEvent _actionClickReturn;
    private Action _actionGoToMode;
    private Action _actionItemsLoadEnd;
    /// <summary>
    /// Number of icons the layout coroutine still waits for; Init sets it to the game count and
    /// lowers it for each skipped or failed item, and the coroutine sets it back to 0.
    /// </summary>
    private int _nTriggerFreshLayoutRectCount = 0;

    //重置布局
    public void GameListLayoutReset()
    {
        // Fixed width of one icon, used to size the strip when it holds more than three icons;
        // with 5 icons the width is 5 × 378.67 ≈ 1893.3.
        float item_w = 378.66666f;
        RectTransform rectTransform = m_GameListParent.GetComponent<RectTransform>();
        HorizontalLayoutGroup horizontalLayoutGroup = m_GameListParent.GetComponent<HorizontalLayoutGroup>();

        float listTotalWidth = m_GameListParent.childCount * item_w;

        // One or two icons get the full 1136 width with padding of 200 on each side, exactly three
        // get the same width with padding of 80, and four or more get the computed width with
        // padding of 30 on the left and 200 on the right.
        if (m_GameListParent.childCount < 3)
        {
            listTotalWidth = 1136;
            horizontalLayoutGroup.padding.left = 200;
            horizontalLayoutGroup.padding.right = 200;
        }
        else if (m_GameListParent.childCount == 3)
        {
            listTotalWidth = 1136;
            horizontalLayoutGroup.padding.left = 80;
            horizontalLayoutGroup.padding.right = 80;
        }
        else
        {
            horizontalLayoutGroup.padding.left = 30;
            horizontalLayoutGroup.padding.right = 200;
        }

        // Only the width changes; the current height is kept.
        rectTransform.sizeDelta = new Vector2(listTotalWidth, rectTransform.rect.height);
    }

    IEnumerator Update_FreshLayoutCheck()
    {
        while (true)
        {
            // Checked once per frame. When every expected icon has been parented, or the target
            // has dropped to the current count because of skips, the layout is reset one last time
            // and the load-end callback runs once.
            if (m_GameListParent.childCount == _nTriggerFreshLayoutRectCount)
            {
                GameListLayoutReset();
                _nTriggerFreshLayoutRectCount = 0;
                break;
            }
            yield return 0;
        }

        if (_actionItemsLoadEnd != null)
            _actionItemsLoadEnd();
    }

    /**
     * @brief 初始化
     * @param<actionClickReturn> [返回按钮]
     * @param<actionGoToMode> [检查房间列表，进入房间]
     */
    public void Init(GameMainWindowModule mainModule, Hall_Base.ClickBtnEvent actionClickRoom, Hall_Base.ClickBtnEvent actionClickReturn, Action actionGoToMode, Action actionItemsLoadedEnd)
    {
        // Returns when the list is empty, and also when it has the same length as the current
        // strip. Only the count is compared, so a different list of equal length is not rebuilt,
        // and the callbacks stored by the earlier call stay in place.
        if (Player.Instance.m_GameList == null || Player.Instance.m_GameList.Count == 0) { return; }
        if (Player.Instance.m_GameList.Count == m_GameListParent.childCount) { return; } // 游戏列表未发生改变则不需要刷新

        this._mainModule = mainModule;
        this._actionClickRoom = actionClickRoom;
        this._actionClickReturn = actionClickReturn;
        this._actionGoToMode = actionGoToMode;
        this._actionItemsLoadEnd = actionItemsLoadedEnd;

        Define.DeleteChild(m_GameListParent);
        // The panel is made fully transparent while icons load. Nothing in this class raises alpha
        // again.
        cg.alpha = 0;

        // The wait target is set and the coroutine started before any load is requested, so the
        // decrements below always apply to the live counter.
        _nTriggerFreshLayoutRectCount = Player.Instance.m_GameList.Count;
        StartCoroutine(Update_FreshLayoutCheck());

        foreach (tagGameKind gameKind in Player.Instance.m_GameList)
        {
            if (!GameHallPrefabConfig.dic.ContainsKey(gameKind.wKindID))
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---找不到" + gameKind.wKindID + "的GameHallPrefabConfig配置");
                // A kind with no prefab config will never add a child, so the expected count is
                // lowered to let the layout wait finish.
                _nTriggerFreshLayoutRectCount--;
                continue;
            }

            GameHallPrefabConfig prefabConfig = GameHallPrefabConfig.dic[gameKind.wKindID];

            // The kind id is passed through as the callback parameter so each icon gets its own id
            // rather than the loop variable.
            Loader.Instance.LoadPrefab(prefabConfig.moduleName, prefabConfig.prefabICONName, (item, param) =>
            {
                if (item == null)
                {
                    // A failed load also lowers the expected count, so the coroutine is not left
                    // waiting for that icon.
                    _nTriggerFreshLayoutRectCount--;
                    return;
                }

                short wKindID = (short)param;

                item.transform.SetParent(m_GameListParent, false);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                Button btn = item.GetComponent<Button>();
                btn.onClick.AddListener(()=> ClickGame(item));
                // BaseValue carries the kind id used by ClickGame and UpdateLineNum; BaseBool is
                // read there as the dark, disabled state.
                BaseValue bv = item.AddComponent<BaseValue>();
                bv.BaseInt = wKindID;
                Text text = item.transform.FindChild("top/Text").GetComponent<Text>();
                // The online-count text stays blank until UpdateLineNum fills it.
                text.text = string.Empty;
                // Resizing after each icon lets the strip grow as icons arrive, before the final
                // reset in the coroutine.
                GameListLayoutReset();

            }, true, gameKind.wKindID);
        }
    }
     
    //更新在线人数
    public void UpdateLineNum(float fLineRatByHour)
    {
        for (int i = 0; i < m_GameListParent.childCount; i++)
        {
            // Children past the game list length are not updated.
            if (i >= Player.Instance.m_GameList.Count) { break; }

            Transform item = m_GameListParent.GetChild(i);
            BaseValue bv = item.GetComponent<BaseValue>();
            if (bv.BaseBool == true) { continue; }

            // A null room list means no rooms are known for this kind yet, so its label is left
            // unchanged.
            List<tagGameServer> list = Player.Instance.FindRoomList(bv.BaseInt);
            if (list == null) { continue; }

            int lineNum = 0;
            foreach (tagGameServer room in list)
            {
                lineNum = lineNum + room.dwOnLineCount;
            }
            // The SK entry also counts the rooms of the separate SK_4 scene, so one icon shows
            // both player totals.
            if (bv.BaseInt == Define.m_SceneID_SK)
            {
                list = Player.Instance.FindRoomList(Define.m_SceneID_SK_4);
                if (list != null)
                {
                    foreach (tagGameServer room in list)
                    {
                        lineNum = lineNum + room.dwOnLineCount;
                    }
                }
            }
            Text text = item.FindChild("top/Text").GetComponent<Text>();

            // The total is scaled and truncated; for example rooms with 120 and 80 players and a
            // ratio of 1.5 give (int)(200 × 1.5) = 300.
            int nTmp = (int)(lineNum * fLineRatByHour);
            text.text = nTmp.ToString() + "人在线";
        }
    }

    //根据Id获取大厅
    public Hall_Base GetHallBase(int nId)
    {
        // Returns null for an id whose hall has not been loaded.
        if (m_HallList.ContainsKey(nId))
        {
            return m_HallList[nId];
        }
        return null;
    }
    //初始化用户信息
    public void InitHallUserInfo()
    {
        foreach (Hall_Base item in m_HallList.Values)
        {
            if (item == null) { continue; }
            // Only halls whose object is active have their user info refreshed.
            if (!item.gameObject.activeSelf) { continue; }
            item.InitUserInfo();
        }
    }

    private void ClickGame(GameObject button)
    {
        BaseValue baseValue = button.GetComponent<BaseValue>();
        if (baseValue == null) { return; }
        if (baseValue.BaseBool == true) { return; } // 按钮黑暗状态
        // The chosen scene id is stored globally before the hall loads, and the rest of the click
        // reads it from there.
        Player.Instance.m_SceneID = baseValue.BaseInt;

        // Room-button data is downloaded only while none is held; InitData then applies it to
        // every cached hall, including this one if it loads first.
        if (RoomBtnData.Instance.m_UIRoomData.Count == 0)
        {
            Global.Instance.ReadFileManager.DownLoadRes(LobbyCmd.ServerPath_GameList, InitData);
        }

        _mainModule.m_ClickBtn = button;
        AddOtherHallPrefab(Player.Instance.m_SceneID, () => {
            bool bNotRequestBack = true;
            // Without a room list for this kind, a request for all rooms is sent under a waiting
            // dialog, and the flag records that entering the mode must wait for the reply.
            if (Player.Instance.FindRoomList(baseValue.BaseInt) == null)
            {
                Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.AllRoom);
                Global.Instance.Dialog.Show(DialogType.Waiting, 0);
                Debug.Log("如果房间列表没有则重新请求");
                bNotRequestBack = false;
            }

            // SK and BH enter their mode here without loading a scene. Every other kind first
            // loads a scene and then checks the room list again inside the load callback.
            if ((baseValue.BaseInt == Define.m_SceneID_SK) || (baseValue.BaseInt == Define.m_SceneID_BH))
            {
                if (!bNotRequestBack)
                {
                    // The mode entry is handed to LobbyResolveData as its room-list callback, so
                    // it runs after the requested list arrives instead of now.
                    LobbyResolveData.Instance.RequestRoomList = _actionGoToMode;
                }
                else
                {
                    _actionGoToMode();
                }

                if (baseValue.BaseInt == Define.m_SceneID_BH)
                    Global.Instance.NumList.Init_BH();
            }
            else
            {
                // The scene manager's callback is cleared before the room scene loads, so a stale
                // callback is not run.
                Global.Instance.SceneManager.LoadSceneCallBack = null;
                RoomResolveData.Instance.LoadScene(() => {
                    if (Player.Instance.FindRoomList(baseValue.BaseInt) == null)
                    {
                        LobbyResolveData.Instance.RequestRoomList = _actionGoToMode;
                    }
                    else
                    {
                        _actionGoToMode();
                    }
                });

                if (baseValue.BaseInt == Define.m_SceneID_GD)
                    Global.Instance.NumList.Init_GD();
            }
        });
    }

    private void AddOtherHallPrefab(int id, Action fun)
    {
        // A hall that is already cached is reused, and the callback runs at once.
        if (m_HallList.ContainsKey(id))
        {
            if (fun != null)
                fun();
            return;
        }
        Global.Instance.PrefabManager.Load_GameHall(id, (item) => {
            Hall_Base hallBs = null;

            GameObject child = GameObject.Instantiate(item);
            child.SetActive(true);
            // The hall is parented under the main window module, then left inactive until
            // something shows it.
            child.transform.SetParent(_mainModule.transform, false);
            child.transform.localPosition = Vector3.zero;
            child.transform.localScale = Vector3.one;

            hallBs = child.GetComponent<Hall_Base>();
            if (hallBs == null)
            {
                Debug.LogError("<color=red>[Error]</color>---SceneID为" + id + "的HallPrefab上找不到Hall_Base组件，请将对应的Hall_Base挂到该prefab上");
                // Without a Hall_Base the object is not cached and the callback is not called, so
                // the click does nothing further.
                return;
            }
            hallBs.ClickStart = _actionClickRoom;
            hallBs.BackToHallEvent = _actionClickReturn; // 返回房间
            if (RoomBtnData.Instance.m_UIRoomData.Count > 0)
            {
                // Room data is attached only if it has already been parsed; otherwise InitData
                // attaches it later.
                hallBs.m_RoomData = RoomBtnData.Instance.GetRoomData(id);
            }
            child.SetActive(false);

            // The id is checked again because another load for the same id may have finished while
            // this one was pending; the newer hall replaces the cached one.
            if (m_HallList.ContainsKey(id))
            {
                m_HallList[id] = hallBs;
            }
            else
            {
                m_HallList.Add(id, hallBs);
            }
            if (fun != null)
                fun();
        });
    }

    //初始化数据
    private void InitData(WWW www)
    {
        string str = www.text;
        ResolveServerData(str);

        // An empty parse leaves the cached halls unchanged.
        if (RoomBtnData.Instance.m_UIRoomData.Count == 0)
        {
            return;
        }

        foreach (KeyValuePair<int, Hall_Base> item in m_HallList)
        {
            if (item.Value == null) { continue; }
            item.Value.m_RoomData = RoomBtnData.Instance.GetRoomData(item.Key);
        }
    }

    //解析数据
    private void ResolveServerData(string s)
    {
        // The table is cleared first, so each download replaces all room data rather than merging
        // with it.
        RoomBtnData.Instance.m_UIRoomData.Clear();
        // Each line holds fields split by '|': id, gold amounts, descriptions, expenses, then
        // optional gold-up values and optional times, each a comma-separated list. For example
        // "7|100,200|a,b|1,2" gives id 7, gold [100, 200], descriptions [a, b] and expenses ["1",
        // "2"].
        string[] list = Define.GetSplitStrArr(s, "\n");
        for (int i = 0; i < list.Length; i++)
        {
            string[] room = Define.GetSplitStrArr(list[i], "|");
            // Lines with fewer than four fields are skipped, which also drops blank lines.
            if (room.Length < 4)
            {
                continue;
            }

            UI_RoomData uiData = new UI_RoomData();

            string[] gold = Define.GetSplitStrArr(room[1], ",");
            string[] msg = Define.GetSplitStrArr(room[2], ",");
            string[] money = Define.GetSplitStrArr(room[3], ",");
            string[] up = null;
            if (room.Length > 4)
            {
                up = Define.GetSplitStrArr(room[4], ",");
            }
            string[] time = null;
            if (room.Length > 5)
            {
                time = Define.GetSplitStrArr(room[5], ",");
            }

            // Only the id is trimmed; any numeric entry that does not parse becomes 0.
            int.TryParse(room[0].Trim(), out uiData.id);
            for (int m = 0; m < gold.Length; m++)
            {
                int v = 0;
                int.TryParse(gold[m], out v);
                uiData.goldList.Add(v);
            }
            for (int m = 0; m < msg.Length; m++)
            {
                uiData.describleList.Add(msg[m]);
            }
            for (int m = 0; m < money.Length; m++)
            {
                uiData.expenseList.Add(money[m]);
            }
            if (up != null)
            {
                for (int m = 0; m < up.Length; m++)
                {
                    int v = 0;
                    int.TryParse(up[m], out v);
                    uiData.goldUpList.Add(v);
                }
            }
            if (time != null)
            {
                for (int m = 0; m < time.Length; m++)
                {
                    int v = 0;
                    int.TryParse(time[m], out v);
                    uiData.roomTimeList.Add(v);
                }
            }
            RoomBtnData.Instance.m_UIRoomData.Add(uiData.id, uiData);
        }
    }
}
