/*
 * Manages the chat bubbles around the table and the chat input panel. Each direction has its own
 * ChatShow_GDY bubble, created the first time that direction needs it; the local player's bubble
 * is created in Awake. Bubbles report chat and emoji indexes back to ChatSound and FaceSound,
 * which turn them into sound types. OnDestroy detaches those callbacks.
 */
using UnityEngine;
using DG.Tweening;
using Spine;
using Spine.Unity;
public class GDY_UI_Effect : MonoBehaviour
{
    /// <summary>
    /// The chat input panel, created on the first ShowChatPanel call and toggled after that.
    /// </summary>
    GameObject m_Panel_Chat; //聊天按钮

    /// <summary>
    /// One bubble per direction; each stays null until its prefab has loaded.
    /// </summary>
    ChatShow_GDY chat_Up_1;
    ChatShow_GDY chat_Up_2;
    ChatShow_GDY chat_Left;
    ChatShow_GDY chat_Right;
    ChatShow_GDY chat_Down;

    void Awake()
    {
        // The local bubble is created asynchronously, so chat_Down stays null until this callback
        // runs.
        GDY_Prefab.Instance.Load_ChatShow((m) =>
        {
            var go = GameObject.Instantiate(m);
            go.transform.SetParent(transform.FindChild("Chat_Down"), false);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            GDY_UI_Main.Instance.AddCopyItem(go);
            chat_Down = go.AddComponent<ChatShow_GDY>();
            // Bound to the local player's user ID, with the same false flag that Left and Up_2
            // use.
            chat_Down.Setup(Player.Instance.dwUserID, false);
            chat_Down.SetSex(Player.Instance.cbGender);
            chat_Down.SoundEvent = ChatSound;
            chat_Down.FaceSound = FaceSound;
        });
    }


    //隐藏所有其他人聊天
    public void HideAllOtherChat()
    {
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            // The local seat's bubble is never reset here.
            if (i == Player.Instance.nSeatID)
            {
                continue;
            }
            HideOtherChat(i);
        }
    }

    //隐藏别人聊天
    public void HideOtherChat(int sitID)
    {
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        // Each direction is reset with ID 0 and the same flag that SetOtherChat passes for that
        // direction. Directions whose bubble is not created yet are skipped.
        if (dir == DirectionType_GDY.Left)
        {
            if (chat_Left != null)
            {
                chat_Left.Setup(0, false);
            }
        }
        else if (dir == DirectionType_GDY.Up_1)
        {
            if (chat_Up_1 != null)
            {
                chat_Up_1.Setup(0, true);
            }
        }
        else if (dir == DirectionType_GDY.Up_2)
        {
            if (chat_Up_2 != null)
            {
                chat_Up_2.Setup(0, false);
            }
        }
        else if (dir == DirectionType_GDY.Right)
        {
            if (chat_Right != null)
            {
                chat_Right.Setup(0, true);
            }
        }
    }

    //设置其他人聊天
    public void SetOtherChat(int id, int sitID, int sex)
    {
        // Each direction gets its own bubble under its own child (Chat_Left, Chat_Up_1, Chat_Up_2,
        // Chat_Right). Up_1 and Right are set up with true, Left and Up_2 with false. Other
        // directions, including the local one, are ignored.
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (dir == DirectionType_GDY.Left)
        {
            if (chat_Left == null)
            {
                GDY_Prefab.Instance.Load_ChatShow((m) =>
                {
                    var go = GameObject.Instantiate(m);
                    go.transform.SetParent(transform.FindChild("Chat_Left"), false);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.SetActive(true);
                    GDY_UI_Main.Instance.AddCopyItem(go);
                    chat_Left = go.AddComponent<ChatShow_GDY>();
                    chat_Left.Setup(id, false);
                    // Sex is set only when the bubble is created; later calls rebind only the user
                    // ID.
                    chat_Left.SetSex(sex);
                    chat_Left.SoundEvent = ChatSound;
                    chat_Left.FaceSound = FaceSound;
                });
            }
            else
            {
                chat_Left.Setup(id, false);
            }
        }
        else if (dir == DirectionType_GDY.Up_1)
        {
            if (chat_Up_1 == null)
            {
                GDY_Prefab.Instance.Load_ChatShow((m) =>
                {
                    var go = GameObject.Instantiate(m);
                    go.transform.SetParent(transform.FindChild("Chat_Up_1"), false);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.SetActive(true);
                    GDY_UI_Main.Instance.AddCopyItem(go);
                    chat_Up_1 = go.AddComponent<ChatShow_GDY>();
                    chat_Up_1.Setup(id, true);
                    chat_Up_1.SetSex(sex);
                    chat_Up_1.SoundEvent = ChatSound;
                    chat_Up_1.FaceSound = FaceSound;
                });
            }
            else
            {
                chat_Up_1.Setup(id, true);
            }
        }
        else if (dir == DirectionType_GDY.Up_2)
        {
            if (chat_Up_2 == null)
            {
                GDY_Prefab.Instance.Load_ChatShow((m) =>
                {
                    var go = GameObject.Instantiate(m);
                    go.transform.SetParent(transform.FindChild("Chat_Up_2"), false);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.SetActive(true);
                    GDY_UI_Main.Instance.AddCopyItem(go);
                    chat_Up_2 = go.AddComponent<ChatShow_GDY>();
                    chat_Up_2.Setup(id, false);
                    chat_Up_2.SetSex(sex);
                    chat_Up_2.SoundEvent = ChatSound;
                    chat_Up_2.FaceSound = FaceSound;
                });
            }
            else
            {
                chat_Up_2.Setup(id, false);
            }
        }
        else if (dir == DirectionType_GDY.Right)
        {
            if (chat_Right == null)
            {
                GDY_Prefab.Instance.Load_ChatShow((m) =>
                {
                    var go = GameObject.Instantiate(m);
                    go.transform.SetParent(transform.FindChild("Chat_Right"), false);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.SetActive(true);
                    GDY_UI_Main.Instance.AddCopyItem(go);
                    chat_Right = go.AddComponent<ChatShow_GDY>();
                    chat_Right.Setup(id, true);
                    chat_Right.SetSex(sex);
                    chat_Right.SoundEvent = ChatSound;
                    chat_Right.FaceSound = FaceSound;
                });
            }
            else
            {
                chat_Right.Setup(id, true);
            }
        }
    }


    //显示聊天面板
    public void ShowChatPanel()
    {
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_MenuClick);
        if (m_Panel_Chat == null)
        {
            // A waiting dialog stays up while the panel prefab loads, and is hidden in the load
            // callback.
            Global.Instance.Dialog.Show(DialogType.Waiting, 0);
            GDY_Prefab.Instance.Load_Chat((m) =>
            {
                m_Panel_Chat = GameObject.Instantiate(m);
                // Parented under the named FinshCanvas/Pos_Chat object and placed at z -50.
                m_Panel_Chat.transform.SetParent(GameObject.Find("FinshCanvas/Pos_Chat").transform, false);
                m_Panel_Chat.transform.localScale = Vector3.one;
                m_Panel_Chat.transform.localPosition = new Vector3(0, 0, -50);
                GDY_UI_Main.Instance.AddCopyItem(m_Panel_Chat);

                var chat = m_Panel_Chat.AddComponent<Chator_GDY>();
                // Messages sent from the panel come back through ChatSound_My and appear in the
                // local bubble.
                chat.SoundEvent = ChatSound_My;
                m_Panel_Chat.SetActive(true);
                Global.Instance.Dialog.Hide(DialogType.Waiting);
            });
        }
        else
        {
            m_Panel_Chat.SetActive(true);
        }
    }

    //隐藏聊天面板
    public void HideChatPanel()
    {
        if (m_Panel_Chat != null)
        {
            m_Panel_Chat.SetActive(false);
        }
    }

    public void ChatSound_My(string s)
    {
        // Shows the text in the local bubble under the local user ID.
        chat_Down.Show(Player.Instance.dwUserID, s, false);
    }

    public void ChatSound(int index, int sex)
    {
        // The phrase index is offset from 71 in the sound enum; for example, index 4 gives value
        // 75. The sex argument picks the voice.
        SoundTypeGDY soundType = (SoundTypeGDY)(71 + index);
        GDY_Sound.Instance.PlaySexSound(soundType, sex);
    }

    public void FaceSound(int index)
    {
        // Face indexes start at 1: index 1 maps to value 91, and index 5 to 95.
        SoundTypeGDY soundType = (SoundTypeGDY)(91 + index - 1);
        GDY_Sound.Instance.PlayComSound(soundType);
    }

    /// <summary>
    /// Clears the callbacks on every bubble that exists, so no bubble still holds delegates to this
    /// destroyed component's methods.
    /// </summary>
    void OnDestroy()
    {
        if (chat_Left != null)
        {
            chat_Left.SoundEvent = null;
            chat_Left.FaceSound = null;
        }
        if (chat_Up_1 != null)
        {
            chat_Up_1.SoundEvent = null;
            chat_Up_1.FaceSound = null;
        }
        if (chat_Up_2 != null)
        {
            chat_Up_2.SoundEvent = null;
            chat_Up_2.FaceSound = null;
        }
        if (chat_Right != null)
        {
            chat_Right.SoundEvent = null;
            chat_Right.FaceSound = null;
        }
        if (chat_Down != null)
        {
            chat_Down.SoundEvent = null;
            chat_Down.FaceSound = null;
        }
    }


}
