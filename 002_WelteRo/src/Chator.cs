/*
 * Chat popup that sends either a preset text line or a face icon to the room. Awake wires the
 * numbered face cells of two lists, the close controls and two tab buttons, then picks the
 * starting list from the player's VIP state and builds one row per preset line through SetContent.
 * Preset lines come from Player.Instance.m_ChatData, keyed by scene and looked up by
 * GetCurChatList, which GetContent also reads by index. A click on a face or a row sends a chat
 * string through RoomResolveData and hides the popup. The static GetIcon loads a face prefab by
 * index and places it under a given parent, and SetOrder applies the sorting order that InitOrder
 * sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using DG.Tweening;

public class Chator : MonoBehaviour
{

    /// <summary>
    /// Roots of the two face lists; only one is active at a time, matching isNorFace.
    /// </summary>
    private GameObject norFaceRoot;
    private GameObject vipFaceRoot;
    private bool isShuanKouGame;
    /// <summary>
    /// True while the plain list is shown; IconClicked uses it for the VIP check and for the
    /// message prefix.
    /// </summary>
    private bool isNorFace = true;

    /// <summary>
    /// Static, so it is shared by every icon GetIcon loads; it stays 1 until InitOrder changes it.
    /// </summary>
    private static int animationOrder = 1;
    /// <summary>
    /// Returns the preset line at index for the current scene; a missing list or an index at or
    /// past Count logs an error and returns an empty string.
    /// </summary>
    public static string GetContent(int index)
    {
        List<string> curList = GetCurChatList();
        if (curList != null && index < curList.Count) return curList[index];
        Debug.LogError("Chator Error:  index is out of range!\n"); return string.Empty;
    }

    /// <summary>
    /// Maps index to a prefab name plus a local offset and scale, with VIP indices 1 to 12 and
    /// plain indices 1 to 17. Loading is asynchronous, so the icon is placed only when the callback
    /// runs. For example, VIP index 2 gives scale 85 and position (-8,-20,0).
    /// </summary>
    public static void GetIcon(int index, bool bVIP, Transform parent)
    {
        if (parent == null) return;
        Vector3 pos = Vector3.zero;
        // Default scale for every icon; only VIP case 2 lowers it.
        float scal = 100;
        string name = string.Empty;
        if (bVIP)
        {
            // Every VIP icon starts at (0,-20,0) and some cases override it, while plain icons
            // start at zero.
            pos = new Vector3(0, -20, 0);
            switch (index)
            {
                case 1: name = "vip_kaixin";
                    pos = new Vector3(-10, -20, 0);
                    break;
                case 2: name = "vip_bingdong";
                    pos = new Vector3(-8, -20, 0); scal = 85;
                    break;
                case 3: name = "vip_liuhan";
                    pos = new Vector3(-5, -20, 0);
                    break;
                case 4: name = "vip_deyi"; break;
                case 5: name = "vip_jiayou"; break;
                case 6: name = "vip_ku"; break;
                case 7: name = "vip_se";
                    pos = new Vector3(0, -10, 0);
                    break;
                case 8: name = "vip_fennu"; break;
                case 9: name = "vip_shiluo";
                    pos = new Vector3(-7, -20, 0);
                    break;
                case 10: name = "vip_suijiao";
                    pos = new Vector3(-7, -20, 0);
                    break;
                case 11: name = "vip_yun"; break;
                case 12: name = "vip_yiwen";
                    pos = new Vector3(-3, -5, 0);
                    break;
                default: break;
            }
        }
        else
        {
            switch (index)
            {
                case 1:
                    name = "bishi"; break;
                case 2:
                    name = "duibuqi";
                    pos = new Vector3(0, -10, 0);
                    break;
                case 3:
                    name = "wenhao";
                    pos = new Vector3(2, 6, 0);
                    break;
                case 4:
                    name = "xiexie"; break;
                case 5:
                    name = "zaijian"; break;
                case 6:
                    name = "deyi"; break;
                case 7:
                    name = "dianzan"; break;
                case 8:
                    name = "jiong"; break;
                case 9:
                    name = "kaixin"; break;
                case 10:
                    name = "liuhan"; break;
                case 11:
                    name = "liulei"; break;
                case 12:
                    name = "se";
                    pos = new Vector3(0, 10, 0);
                    break;
                case 13:
                    name = "shengqi";
                    pos = new Vector3(0, -10, 0);
                    break;
                case 14:
                    name = "shihua"; break;
                case 15:
                    name = "weixiao"; break;
                case 16:
                    name = "yun"; break;
                case 17:
                    name = "zhuakuang"; break;
                default: break;
            }
        }
        // An index outside both tables leaves name empty, so nothing is loaded.
        if (string.IsNullOrEmpty(name))
        {
            Debug.Log("找不到表情动画 index = " + index + " bVIP = " + bVIP);
            return;
        }
        Global.Instance.PrefabManager.LoadChat(name, (icon) =>
        {
            if (icon != null)
            {
                icon.SetActive(true);
                // Parenting with worldPositionStays false makes the scale and position below apply
                // relative to parent.
                icon.transform.SetParent(parent, false);
                icon.transform.localScale = new Vector3(scal, scal, scal);
                icon.transform.localPosition = pos;
                // SetOrder expects a SpriteRenderer on the icon's root.
                SetOrder(icon.transform);
            }
        });
    }

	// Use this for initialization
	void Awake () {
        // Hierarchy paths are fixed names, and a missing child makes these lookups throw.
        norFaceRoot = transform.FindChild("Left/norList").gameObject;
        vipFaceRoot = transform.FindChild("Left/vipList").gameObject;


        // Cells must sit at Panel/1/face through Panel/N/face, where N is Panel's child count. The
        // numbered parent's name is what IconClicked sends.
        int norFacCount = transform.FindChild("Left/norList/Panel").childCount;
        for (int i = 0; i < norFacCount; i++)
        {
            // Declared inside the loop, so each listener captures its own cell.
            var cell = transform.FindChild("Left/norList/Panel/" + (i + 1) + "/face").gameObject;
            var cellButton = cell.GetComponent<Button>();
            cellButton.onClick.AddListener(() =>
            {
                IconClicked(cell);
            });
        }

        int vipFaceCount = transform.FindChild("Left/vipList/Panel").childCount;
        for (int i = 0; i < vipFaceCount; i++)
        {
            var cell = transform.FindChild("Left/vipList/Panel/" + (i + 1) + "/face").gameObject;
            var cellButton = cell.GetComponent<Button>();
            cellButton.onClick.AddListener(() =>
            {
                IconClicked(cell);
            });

        }


        EventTriggerListener.Get(transform.FindChild("Close").gameObject).onClick = (GameObject o) => { Close(); };
        // A click on the Close child or on the popup root both close it.
        EventTriggerListener.Get(this.gameObject).onClick = (GameObject o) => { Close(); };
        item = transform.FindChild("Right/List/Panel/item").gameObject;
        // Template row stays hidden; SetContent clones it for each line.
        item.SetActive(false);
        m_Parent_Right = transform.FindChild("Right/List/Panel").GetComponent<RectTransform>();

        T_nor = transform.FindChild("Left/nor");
        T_vip = transform.FindChild("Left/vip");
        isNorFace = true;
        // Switching tabs also moves the chosen tab after the other in sibling order, so it draws
        // above it.
        EventTriggerListener.Get(transform.FindChild("Left/vip").gameObject).onClick += (GameObject o) =>
        {
            isNorFace = false;
            norFaceRoot.SetActive(false);
            vipFaceRoot.SetActive(true);
            T_vip.SetSiblingIndex(1);
            T_nor.SetSiblingIndex(0);
        };
        EventTriggerListener.Get(transform.FindChild("Left/nor").gameObject).onClick += (GameObject o) =>
        {
            isNorFace = true;
            norFaceRoot.SetActive(true);
            vipFaceRoot.SetActive(false);
            T_vip.SetSiblingIndex(0);
            T_nor.SetSiblingIndex(1);
        };

        // Opens on the VIP list only when both remaining time and level are positive.
        if (Player.Instance.VIP_ResidueTime > 0 && Player.Instance.VIP_Level > 0)
        {
            norFaceRoot.SetActive(false);

            T_vip.SetSiblingIndex(1);
            T_nor.SetSiblingIndex(0);

            vipFaceRoot.SetActive(true);

            isNorFace = false;
        }
        else
        {
            norFaceRoot.SetActive(true);

            T_vip.SetSiblingIndex(0);
            T_nor.SetSiblingIndex(1);

            vipFaceRoot.SetActive(false);

            isNorFace = true;
        }
        // Each call to SetContent adds new rows without removing earlier ones, so it runs once
        // here.
        SetContent();
    }

    private static List<string> GetCurChatList()
    {
        int sceneID = Player.Instance.m_SceneID;
        // Scene SK_4 reuses the chat list of scene SK. With no entry for the scene, null is
        // returned.
        if (sceneID == Define.m_SceneID_SK_4) sceneID = Define.m_SceneID_SK;
        if (Player.Instance.m_ChatData.ContainsKey(sceneID))
        {
            return Player.Instance.m_ChatData[sceneID];
        }
        return null;
    }
    private GameObject item;
    private RectTransform m_Parent_Right;
    /// <summary>
    /// Sizes the right panel to the number of preset lines, then clones the template row once per
    /// line.
    /// </summary>
    public void SetContent()
    {
        List<string> curList = GetCurChatList();
        if (curList == null) return;
        float offsetY = 0.0f;
        // 440 is eight rows of 55. With 10 lines, offsetY = (10-8)/2*-1*55 = -55 and height = 550;
        // eight or fewer keep 440 and 0.
        float height = 440;
        if (curList.Count > 8)
        {
            offsetY = (curList.Count - (float)8) / 2 * -1 * 55;
            height = curList.Count * 55;
        }
        m_Parent_Right.sizeDelta = new Vector2(380, height);
        m_Parent_Right.anchoredPosition3D = new Vector3(0, offsetY, 0);
        for (int i = 0; i < curList.Count; i++)
        {
            GameObject cell = GameObject.Instantiate(item);
            cell.transform.SetParent(item.transform.parent);
            // Row name is its list index, which ContentClicked parses back.
            cell.name = i.ToString();
            cell.transform.localScale = Vector3.one;
            (cell.GetComponent(typeof(RectTransform)) as RectTransform).anchoredPosition3D = Vector3.zero;
            (cell.transform.FindChild("Text").GetComponent(typeof(Text)) as Text).text = curList[i];
            Button cellButton = cell.GetComponent<Button>();
            cellButton.onClick.AddListener(() =>
            {
                ContentClicked(cell);
            });
            cell.SetActive(true);
        }
    }
    private Transform T_nor;
    private Transform T_vip;
    /// <summary>
    /// Optional callback that receives the clicked row's index.
    /// </summary>
    public System.Action<int> SoundEvent;
    private void IconClicked(GameObject target)
    {
        // This check reads only the remaining VIP time, while Awake also checks the level.
        if (Player.Instance.VIP_ResidueTime <= 0 && !isNorFace)
        {
            Global.Instance.Dialog.ShowOne("你不是VIP用户，无法使用VIP表情", null);
            return;
        }

        // Message is "/:" or "/:vip" followed by the cell's parent name, e.g. "/:vip3" for VIP
        // cell 3.
        string tag = "/:" + (isNorFace?string.Empty:"vip");
        Debug.Log("Send chat: " + tag + target.transform.parent.name + "\n");
        RoomResolveData.Instance.SendChat(tag + target.transform.parent.name);
        Close();
    }

    private void ContentClicked(GameObject target)
    {
        if (SoundEvent != null)
        {
            // Parsing depends on the numeric name given in SetContent.
            int clickIndex = int.Parse(target.name);
            SoundEvent(clickIndex);
        }
        // Sends "s:" plus the row index, e.g. "s:4" for the fifth line.
        RoomResolveData.Instance.SendChat("s:" + target.name);
        Close();
    }

    /// <summary>
    /// Parameter is unused. It plays the back sound and only deactivates the popup, keeping its
    /// rows and listeners.
    /// </summary>
    private void Close(GameObject target = null)
    {
        Global.Instance.PlaySound(SoundType.Sound_Back);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Affects only icons that SetOrder handles after this call.
    /// </summary>
    public static void InitOrder(int order)
    {
        animationOrder = order;
    }
    public static void SetOrder(Transform tran)
    {
        if (tran == null) return;
        SpriteRenderer render = tran.GetComponent<SpriteRenderer>();
        render.sortingOrder = animationOrder;
    }
}
