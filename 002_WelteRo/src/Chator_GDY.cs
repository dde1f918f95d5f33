/*
 * Runs the in-room chat panel. Awake wires each numbered face cell on the left to IconClicked. It
 * then builds one button per phrase on the right by cloning a hidden template item, using the
 * current scene's list in Player.Instance.m_ChatData. A click raises SoundEvent with the outgoing
 * string, sends it through RoomResolveData, and hides the panel. The static GetContent and GetIcon
 * let receiving code turn a phrase index back into text, and a face index into a chat prefab
 * placed under a given parent. Scene Define.m_SceneID_SK_4 reads the chat list stored under
 * Define.m_SceneID_SK.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

/// <summary>
/// 聊天管理器
/// </summary>
public class Chator_GDY : MonoBehaviour 
{
    private bool isNorFace = true;
    private GameObject norFaceRoot;
    private RectTransform m_Parent_Right;
    private bool isShuanKouGame = false;
    private GameObject item;
    /// <summary>
    /// Looks up the phrase by the same index that ContentClicked sends after "s:". If the scene has
    /// no list, or index &gt;= Count, it logs an error and returns string.Empty.
    /// </summary>
    public static string GetContent(int index)
    {
        List<string> content = GetCurChatList();
        if (content != null)
        {
            if (index < content.Count)
            {
                return content[index];
            }
        }
        Debug.LogError("Chator Error:  index is out of range!\n");
        return string.Empty;
    }

    /// <summary>
    /// Maps a face index to a prefab name: 1–12 in the VIP set, 1–9 in the normal set. Any other
    /// index logs and returns without loading. Example: index 2 with bVIP gives "vip_bingdong" at
    /// (-8, -20, 0) with scale 85.
    /// </summary>
    public static void GetIcon(int index, bool bVIP, Transform parent)
    {
        if (parent == null)
        {
            return;
        }
        // Defaults of zero offset and scale 100 apply unless a case below overrides them.
        Vector3 pos = Vector3.zero;
        float scal = 100;
        string name = string.Empty;
        if (bVIP)
        {
            // VIP faces start at y = -20, and individual cases then adjust x or y.
            pos = new Vector3(0 , -20, 0);
            switch (index)
            {
                case 1: { 
                        name = "vip_kaixin";
                        pos = new Vector3(-10, -20, 0);
                        break;
                }
                case 2: { 
                        name = "vip_bingdong";
                        pos = new Vector3(-8, -20, 0);
                        scal = 85;
                        break;
                }
                case 3: { 
                        name = "vip_liuhan";
                        pos = new Vector3(-5 , -20, 0);
                        break;
                    }
                case 4: {
                        name = "vip_deyi";
                        break;
                    }
                case 5: { 
                        name = "vip_jiayou";
                        break;
                    }
                case 6: { 
                        name = "vip_ku";
                        break;
                    }
                case 7: { 
                        name = "vip_se";
                        pos = new Vector3(0, -10, 0);
                        break;
                    }
                case 8: { 
                        name = "vip_fennu";
                        break;
                    }
                case 9: { 
                        name = "vip_shiluo";
                        pos = new Vector3(-7, -20, 0);
                        break;
                    }
                case 10: { 
                        name = "vip_suijiao";
                        pos = new Vector3(-7, -20, 0);
                        break;
                    }
                case 11: { 
                        name = "vip_yun";
                        break;
                    }
                case 12: {
                        name = "vip_yiwen";
                        pos = new Vector3(-3, -5, 0);
                        break;
                     }
                default: 
                    break;
            }
        }
        else
        {
            switch (index)
            {
                case 1: 
                    name = "shihua";
                    break;
                case 2:
                    name = "duibuqi";
                    pos = new Vector3(0, -10, 0);
                    break;
                case 3: 
                    name = "xiexie";
                    pos = new Vector3(2, 6, 0);
                    break;
                case 4: 
                    name = "liulei";
                    break;
                case 5:
                    name = "weixiao";
                    break;
                case 6: 
                    name = "jiong";
                    break;
                case 7: 
                    name = "wenhao";
                    break;
                case 8: 
                    name = "deyi";
                    break;
                case 9: 
                    name = "zhuakuang";
                    break;
                default:
                    break;
            }
        }
        if (string.IsNullOrEmpty(name))
        {
            Debug.Log("找不到表情动画 index = " + index + " bVIP = " + bVIP);
            return;
        }
        // The prefab arrives through a callback, so placement uses the name, scale and offset
        // chosen above. A null result is ignored.
        Global.Instance.PrefabManager.LoadChat(name, icon =>
        {
            if (icon != null)
            {
                icon.SetActive(true);
                // Passing false keeps local values, so the scale and position set next are
                // relative to parent.
                icon.transform.SetParent(parent, false);
                icon.transform.localScale = new Vector3(scal, scal, scal);
                icon.transform.localPosition = pos;
            }
        });
    }

    /// <summary>
    /// Expects children of Left/norList/Panel named "1".."n", each holding a "face" child with a
    /// Button. The cell variable is declared inside the loop, so each listener captures its own
    /// cell.
    /// </summary>
    void Awake()
    {
        int childCount = transform.FindChild("Left/norList/Panel").childCount;
        for (int i = 0; i < childCount; ++i)
        {
            GameObject cell = transform.FindChild("Left/norList/Panel/" + (i + 1) + "/face").gameObject;
            Button but = cell.GetComponent<Button>();
            but.onClick.AddListener(() =>
            {
                IconClicked(cell);
            });
        }
       // Clicking the panel root itself closes the panel.
       EventTriggerListener.Get(gameObject).onClick = Close;

       // The template row stays hidden, and SetContent clones it for each phrase.
       item =  transform.FindChild("Right/List/Panel/item").gameObject;
       item.SetActive(false);

       m_Parent_Right = transform.FindChild("Right/List/Panel").GetComponent<RectTransform>();

       norFaceRoot = transform.FindChild("Left/norList").gameObject;

        // Must run after item and m_Parent_Right are assigned, because SetContent uses both.
        SetContent();
    }

    /// <summary>
    /// Returns null when the scene has no chat entry. Callers treat that as "nothing to show".
    /// </summary>
    static List<string> GetCurChatList()
    {
        int id = Player.Instance.m_SceneID;
        if (id == Define.m_SceneID_SK_4)
        {
            id = Define.m_SceneID_SK;
        }
        if (Player.Instance.m_ChatData.ContainsKey(id))
        {
            return Player.Instance.m_ChatData[id];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Each row is 75 units tall, so the container height is count * 75. Beyond 7 rows, the
    /// container is shifted by -(count - 7) / 2 * 75. Example: 9 phrases give height 675 and shift
    /// -75. With 10 phrases, the 1f forces float math, giving -112.5 rather than -75.
    /// </summary>
    public void SetContent()
    {
        List<string> content = GetCurChatList();
        if (content == null)
        {
            return;
        }
        float addtion = 0;
        float offset_y = content.Count * 75;
        if (content.Count > 7)
        {
            addtion = 1f * (content.Count - 7) / 2 * -1 * 75;
        }
        m_Parent_Right.sizeDelta = new Vector2(350, offset_y);
        m_Parent_Right.anchoredPosition3D = new Vector3(0, addtion, 0);
        for (int i = 0; i < content.Count; ++i)
       {
           GameObject o = Instantiate(item) as GameObject;
           o.transform.SetParent(item.transform.parent);
           // The row name is its phrase index. ContentClicked sends this name, so it must stay the
           // plain index.
           o.name = i.ToString();
           o.transform.localScale = Vector3.one;
           o.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

           Text content_str = o.transform.FindChild("Text").GetComponent<Text>();
           content_str.text = content[i];
           float add = 0;
           // Text whose preferred width exceeds 300 is moved to y = 12; otherwise it sits at y =
           // 0.
           if (content_str.preferredWidth > 300)
           {
               add = 12;
           }
           content_str.transform.localPosition = new Vector3(content_str.transform.localPosition.x, add, content_str.transform.localPosition.z);
           Button but = o.GetComponent<Button>();
           but.onClick.AddListener(() =>
           {
               ContentClicked(o);
           });
           o.SetActive(true);
       }
    }

    /// <summary>
    /// The message is the prefix plus the cell's parent name. Example: with isNorFace true, cell
    /// "3" sends "/:3". The sound callback receives the same string before the network send.
    /// </summary>
    void IconClicked(GameObject target)
    {
        string start = "/:" + (isNorFace ? "" : "vip");
        if (SoundEvent != null)
        {
            SoundEvent(start + target.transform.parent.name);
        }
        Debug.Log("Send chat: " + start + target.transform.parent.name + "\n");
        RoomResolveData.Instance.SendChat(start + target.transform.parent.name);
        Close(null);
    }

    /// <summary>
    /// Sends "s:" plus the row index. Example: row "4" sends "s:4", which GetContent(4) turns back
    /// into text.
    /// </summary>
    void ContentClicked(GameObject target)
    {
        if (SoundEvent != null)
        {
            SoundEvent("s:" + target.name);
        }
        RoomResolveData.Instance.SendChat("s:" + target.name);
        Close(null);
    }

    /// <summary>
    /// Optional listener for outgoing chat strings. Both click handlers null-check it before
    /// calling.
    /// </summary>
    public System.Action<string> SoundEvent;

    /// <summary>
    /// The GameObject parameter lets this method serve as the EventTriggerListener onClick handler.
    /// It plays the back sound and only deactivates the panel, so the built rows are kept.
    /// </summary>
    void Close(GameObject target = null)
    {
        Global.Instance.PlaySound(SoundType.Sound_Back);
        gameObject.SetActive(false);
    }
}
