/*
 * Full-screen loading layer with ten looks, chosen by Show's type. Type 0 uses the built-in panel
 * with a progress slider fed by the scene manager, type 1 a match-waiting panel with a leave
 * button, and types 2 to 9 per-game loading prefabs. Each prefab look is loaded through Loader the
 * first time it is needed and kept in its field for reuse. Show also picks a random tip for the
 * current scene from the player's tip table. Clear hides earlier looks before a new one appears,
 * and Hide deactivates the layer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoadingDialog : MonoBehaviour
{
    GameObject m_Effect_Load;
    Slider m_Slider;

    GameObject m_Effect_Ready;
    GameObject m_Btn;
    Text loadText;
    Text readyText;

    GameObject m_Effect_Ox;
    GameObject m_Effect_Bj;
    GameObject m_Effect_Thirteen;

    GameObject m_Effect_WHMJ;

    GameObject m_Effect_HWEDY;
    GameObject m_Effect_GDY;
    GameObject m_Effect_Fishing;

    GameObject m_Effect_DaA;

    /// <summary>
    /// Holds the last type shown. The starting value -1 matches no type, so the first Show always
    /// builds a look.
    /// </summary>
    int m_Type = -1;

    void Awake()
    {
        m_Effect_Load = transform.FindChild("Panel").gameObject;
        loadText = transform.FindChild("Panel/Load/Text").GetComponent<Text>();
         
        m_Slider = transform.FindChild("Panel/Background/Slider").GetComponent<Slider>();
        // The slider's container starts hidden, so SetProgress changes a value that is not on
        // screen while that container stays inactive.
        transform.FindChild("Panel/Background").gameObject.SetActive(false);
    }

    /// <summary>
    /// Clear does not touch m_Effect_Fishing or m_Effect_DaA; only Hide turns those off.
    /// </summary>
    void Clear()
    {
        if (m_Effect_Load != null)
            m_Effect_Load.SetActive(false);

        if (m_Effect_Ready != null)
        {
            m_Effect_Ready.SetActive(false);
            // m_Btn is assigned in the same load callback as m_Effect_Ready, so it is set whenever
            // m_Effect_Ready is.
            m_Btn.SetActive(false);
        }

        if (m_Effect_Ox != null)
            m_Effect_Ox.SetActive(false);
        if (m_Effect_Bj != null)
            m_Effect_Bj.SetActive(false);

        if (m_Effect_Thirteen != null)
            m_Effect_Thirteen.SetActive(false);
        if (m_Effect_WHMJ != null)
            m_Effect_WHMJ.SetActive(false);

        if (m_Effect_HWEDY != null)
            m_Effect_HWEDY.SetActive(false);

        if (m_Effect_GDY != null)
            m_Effect_GDY.SetActive(false);
    }

    /// <summary>
    /// Both the match-waiting button and its close icon call this. It closes the network connection
    /// first. In the hall it only hides dialogs; elsewhere it sends a leave-desk message, switches
    /// to the hall scene and replaces the dialogs with the type 0 loading look.
    /// </summary>
    void ClickBtn(GameObject btn)
    {
        Global.Instance.NetworkManager.Close();
        if (Global.Instance.SceneManager.m_CurSence == SceneEnum.Scene_Hall)
            Global.Instance.Dialog.Hide(DialogType.None);
        else
        {
            RoomResolveData.Instance.Send_LeaveDesk();
            Global.Instance.SceneManager.ToHallScene();
            Global.Instance.Dialog.Hide(DialogType.None);
            Global.Instance.Dialog.Show(DialogType.Loading, 0);
        }
    }

    public void Show(int type)
    {
        // The layer is activated before the repeat check, so calling Show again with the same type
        // still makes it visible.
        gameObject.SetActive(true);
        string text = string.Empty;
        List <string >  TipList = GetCurTipList();
        if (TipList != null)
        {
            // Random.Range with int bounds excludes the upper bound. With 3 tips it returns 0 to
            // 29, and integer division by 10 maps that to 0, 1 or 2. With no tips, Range(0, 0)
            // returns 0, the check below fails and the text stays empty.
            int random = UnityEngine.Random.Range(0, TipList.Count * 10) / 10;

            if (random < TipList.Count)
                text = TipList[random];
        }

        // A repeated type returns here without rebuilding the look or updating the tip text, and
        // the tip picked above is dropped. Type 9 is the exception and always runs through.
        if (type == m_Type && m_Type != 9)          //没有头文件不需要刷新
            return;

        m_Type = type;

        Clear();
        if (type == 0)
        {
            m_Effect_Load.SetActive(true);
            // SetProgress becomes the scene load progress callback so the slider follows loading;
            // the slider starts at 0 for each new load.
            Global.Instance.SceneManager.LoadSceneProgress = SetProgress;
            m_Slider.value = 0;
            loadText.text = text;
        }
        else if (type == 1)
        {
            if (m_Effect_Ready == null)
            {
                // The prefab is loaded only once. The callback parents it under this object with
                // unit scale and zero position, wires both the Button and Close children to
                // ClickBtn, and shows it with the tip. If the loader returns null, the field stays
                // null and the next Show tries again.
                Loader.Instance.LoadPrefab("Lobby", "Dialog/MatchLoading", (GameObject item) =>
                {
                    if (item == null)
                        return;
                    m_Effect_Ready = item;
                    m_Effect_Ready.transform.SetParent(transform, false);
                    m_Effect_Ready.transform.localScale = Vector3.one;
                    m_Effect_Ready.transform.localPosition = Vector3.zero;
                    readyText = m_Effect_Ready.transform.FindChild("Tip/Text").GetComponent<Text>();
                    m_Btn = m_Effect_Ready.transform.FindChild("Button").gameObject;
                    EventTriggerListener.Get(m_Btn).onClick = ClickBtn;

                    //++新加关闭按钮
                    GameObject t_close = m_Effect_Ready.transform.FindChild("Close").gameObject;
                    EventTriggerListener.Get(t_close).onClick = ClickBtn;
                    //++end

                    m_Effect_Ready.SetActive(true);
                    m_Btn.SetActive(true);
                    readyText.text = text;
                    return;
                }, null, true);
            }
            else
            {
                m_Effect_Ready.SetActive(true);
                m_Btn.SetActive(true);
                readyText.text = text;
            }
        }
        else if (type == 2)
        {
            if (m_Effect_Ox == null)
            {
                // Types 2 to 9 follow the type 1 loading pattern without the tip or buttons: load
                // once, parent, reset scale and position, then activate. Later calls only
                // reactivate the cached instance.
                Loader.Instance.LoadPrefab("NiuNiu", "loding/lodingOX", (GameObject item) =>
                {
                    if (item == null)
                        return;
                    m_Effect_Ox = item;
                    m_Effect_Ox.transform.SetParent(transform, false);
                    m_Effect_Ox.transform.localScale = Vector3.one;
                    m_Effect_Ox.transform.localPosition = Vector3.zero;
                    m_Effect_Ox.SetActive(true);
                    return;
                }, null, true);
            }
            else
                m_Effect_Ox.SetActive(true);
        }
        else if (type == 3)
        {
            if (m_Effect_Bj == null)
            {
                Loader.Instance.LoadPrefab("BaoJian", "Hall/bjLoading", (GameObject item) =>
                {
                    if (item == null)
                        return;
                    m_Effect_Bj = item;
                    m_Effect_Bj.transform.SetParent(transform, false);
                    m_Effect_Bj.transform.localScale = Vector3.one;
                    m_Effect_Bj.transform.localPosition = Vector3.zero;
                    m_Effect_Bj.SetActive(true);
                    return;
                }, null, true);
            }
            else
                m_Effect_Bj.SetActive(true);
        }
        else if (type == 4)
        {
            if (m_Effect_Thirteen == null)
            {
                Loader.Instance.LoadPrefab("Thirteen", "Loading/ThirteenLoading", (GameObject item) =>
                {
                    if (item == null)
                        return;
                    m_Effect_Thirteen = item;
                    m_Effect_Thirteen.transform.SetParent(transform, false);
                    m_Effect_Thirteen.transform.localScale = Vector3.one;
                    m_Effect_Thirteen.transform.localPosition = Vector3.zero;
                    m_Effect_Thirteen.SetActive(true);
                    return;
                }, null, true);
            }
            else
                m_Effect_Thirteen.SetActive(true);
        }
        else if (type == 5)
        {
            if (m_Effect_WHMJ == null)
            {
                Loader.Instance.LoadPrefab("MaJiang", "Hall/WHMJLoading", (GameObject item) =>
                {
                    if (item == null)
                        return;
                    m_Effect_WHMJ = item;
                    m_Effect_WHMJ.transform.SetParent(transform, false);
                    m_Effect_WHMJ.transform.localScale = Vector3.one;
                    m_Effect_WHMJ.transform.localPosition = Vector3.zero;
                    m_Effect_WHMJ.SetActive(true);
                    return;
                }, null, true);
            }
            else
                m_Effect_WHMJ.SetActive(true);
        }
        else if (type == 6)
        {
            if (m_Effect_HWEDY == null)
            {
                Loader.Instance.LoadPrefab("HongWu", "Hall/HWLoading", (GameObject item) =>
                {
                    if (item == null)
                        return;
                    m_Effect_HWEDY = item;
                    m_Effect_HWEDY.transform.SetParent(transform, false);
                    m_Effect_HWEDY.transform.localScale = Vector3.one;
                    m_Effect_HWEDY.transform.localPosition = Vector3.zero;
                    m_Effect_HWEDY.SetActive(true);
                    return;
                }, null, true);
            }
            else
                m_Effect_HWEDY.SetActive(true);
        }
        else if (type == 7)
        {
            if (m_Effect_GDY == null)
            {
                Loader.Instance.LoadPrefab("GanDengYan", "loading_GDY", (GameObject item) =>
                {
                    if (item == null)
                        return;
                    m_Effect_GDY = item;
                    m_Effect_GDY.transform.SetParent(transform, false);
                    m_Effect_GDY.transform.localScale = Vector3.one;
                    m_Effect_GDY.transform.localPosition = Vector3.zero;
                    m_Effect_GDY.SetActive(true);
                    return;
                }, null, true);
            }
            else
                m_Effect_GDY.SetActive(true);
        }
        else if (type == 8)
        {
            if (m_Effect_Fishing == null)
            {
                Loader.Instance.LoadPrefab("Fishing", "Fishing_Loading", (GameObject item) =>
                {
                    if (item == null)
                        return;
                    m_Effect_Fishing = item;
                    m_Effect_Fishing.transform.SetParent(transform, false);
                    m_Effect_Fishing.transform.localScale = Vector3.one;
                    m_Effect_Fishing.transform.localPosition = Vector3.zero;
                    m_Effect_Fishing.SetActive(true);
                    return;
                }, null, true);
            }
            else
                m_Effect_Fishing.SetActive(true);
        }
        else if (type == 9)
        {
            // Type 9 is never skipped by the repeat check, so each Show(9) reactivates this look
            // even when it is already current.
            if (m_Effect_DaA == null)
            {
                Loader.Instance.LoadPrefab("DaDaA", "DaALoading", (GameObject item) =>
                {
                    if (item == null)
                        return;
                    m_Effect_DaA = item;
                    m_Effect_DaA.transform.SetParent(transform, false);
                    m_Effect_DaA.transform.localScale = Vector3.one;
                    m_Effect_DaA.transform.localPosition = Vector3.zero;
                    m_Effect_DaA.SetActive(true);
                    return;
                }, null, true);
            }
            else
                m_Effect_DaA.SetActive(true);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // The DaA and Fishing looks are hidden only when the player's current scene ID matches
        // that game; otherwise they stay active under the now inactive root.
        if (Player.Instance.m_SceneID == Define.m_SceneID_DA && m_Effect_DaA != null)
        {
            m_Effect_DaA.gameObject.SetActive(false);
        }

        if (Player.Instance.m_SceneID == Define.m_SceneID_Fishing && m_Effect_Fishing != null)
        {
            m_Effect_Fishing.gameObject.SetActive(false);
        }
    }

    public void SetProgress(float progress)
    {
        // Clamps to [0, 1]: 1.3 becomes 1, -0.2 becomes 0, and 0.45 is kept.
        progress = progress >= 1 ? 1 : progress < 0 ? 0 : progress;
        if (m_Slider != null)
            m_Slider.value = progress;
    }
   
    List<string> GetCurTipList()
    {
        int sceneid = Player.Instance.m_SceneID;
        // Scene ID m_SceneID_SK_4 reads the tips stored under m_SceneID_SK. A scene without an
        // entry gets null, which leaves the tip text empty.
        if (sceneid == Define.m_SceneID_SK_4)
        {
            sceneid = Define.m_SceneID_SK;
        }
        if(Player.Instance.m_LoadintTipData.ContainsKey(sceneid))
            return Player.Instance.m_LoadintTipData[sceneid];
        return null;
    }
}
