/*
 * Keeps one shared, lazily loaded copy of each GanDengYan UI panel, sound holder and effect
 * prefab, plus a table of card sprites keyed by number, all reached through a single static
 * instance. Each Load_ or LoadEffect_ method asks Loader for a prefab only while its field is
 * empty. It caches the result, then AddPrefab parents it hidden under the Global object, and the
 * cached object goes to the caller's callback. Load_Init starts the card sheet and the assets that
 * LoadScene waits for. The card, not-send and ready loads call LoadScene when they finish, and it
 * hands control to the game UI once all of them are present. FreePrefab destroys what AddPrefab
 * recorded and empties the card table, then Init clears the references it lists so later calls
 * load again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

/// <summary>
/// 需要预加载的prefab,不另外加载
/// </summary>
public class GDY_Prefab
{
    /// <summary>
    /// Created lazily by Instance. As a plain class rather than a MonoBehaviour it belongs to no
    /// scene and lives as long as this static reference holds it.
    /// </summary>
    private static GDY_Prefab m_Instance;

    /// <summary>
    /// Each GameObject field caches one loaded prefab. Every loader tests for null here before
    /// asking Loader again, so null means not loaded yet or freed.
    /// </summary>
    private GameObject m_Menu;
    private GameObject m_Broadcast;
    private GameObject m_MatchReward;

    private GameObject m_Match;
    private GameObject m_End;
    private GameObject m_Chat;
    private GameObject m_ChatShow;
    private GameObject m_Sound;

    private GameObject m_Effect_Time;
    private GameObject m_Effect_NotSend;
    private GameObject m_Effect_Ready;
    private GameObject m_Effect_CardNum;
    private GameObject m_Effect_UserInfo;
    private GameObject m_Effect_PiPei;
    private GameObject m_Effect_Bank;
    private GameObject m_Effect_Warm;
    private GameObject m_Effect_Double;
    private GameObject m_Effect_Round;
    private GameObject m_Effect_Spring;
    private GameObject m_Mode_NotSend;
    private GameObject m_Effect_MatchStart;
    private GameObject m_Effect_RedScreen;
    private GameObject m_Effect_shunzi;
    private GameObject m_Effect_ruanzha;
    private GameObject m_Effect_liandui;
    private GameObject m_Effect_yingzha;
    private GameObject m_Effect_huojian;

    /// <summary>
    /// Card sprites keyed by the integer parsed from each sprite's name and filled by LoadCard.
    /// FindCard reads it, and LoadScene treats a non-empty table as the cards being ready.
    /// </summary>
    private Dictionary<int, Sprite> m_List_Card = new Dictionary<int, Sprite>();
    /// <summary>
    /// Objects that AddPrefab has parented under Global, so FreePrefab can destroy them in one
    /// pass; duplicates discarded in load callbacks never enter it.
    /// </summary>
    private List<GameObject> m_CopyList = new List<GameObject>();


    /// <summary>
    /// Coroutines registered by key through AddIEnumerator so RemoveIEnumerator can stop them
    /// later; this class only stores them and never starts one.
    /// </summary>
    private Dictionary<int, IEnumerator> m_IEnumeratorList = new Dictionary<int, IEnumerator>();
    public static GDY_Prefab Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GDY_Prefab();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Starts the preload set: the card sheet, not-send effect, ready effect, not-send skeleton and
    /// banker effect. The first four call LoadScene when they complete, so the switch into the game
    /// happens after whichever of them arrives last. The banker effect takes no part in that gate.
    /// </summary>
    public void Load_Init()
    {
        LoadCard();
        LoadEffect_NotSend();
        LoadEffect_Ready();
        LoadMode_NotSend();
        LoadEffect_Bank();
    }

    /// <summary>
    /// Run by FreePrefab after destruction, so the next loader call for any field listed here sees
    /// null and fetches a fresh prefab.
    /// </summary>
    private void Init()
    {
        m_Menu = null;
        m_Broadcast = null;
        m_MatchReward = null;

        m_Match = null;
        m_End = null;
        m_Chat = null;
        m_ChatShow = null;
        m_Effect_Time = null;
        m_Effect_NotSend = null;
        m_Effect_Ready = null;
        m_Effect_CardNum = null;
        m_Effect_UserInfo = null;
        m_Effect_PiPei = null;
        m_Effect_Bank = null;
        m_Effect_MatchStart = null;
        m_Effect_RedScreen = null;
        m_Effect_Warm = null;
        m_Effect_shunzi = null;
        m_Effect_ruanzha = null;
        m_Effect_liandui = null;
        m_Effect_yingzha = null;
        m_Effect_huojian = null;
    }

    /// <summary>
    /// 菜单列表
    /// </summary>
    public void Load_Menu(Action<GameObject> fun)
    {
        // Asks Loader only while nothing is cached; otherwise the callback runs at once with the
        // cached object. Two calls made before the first load returns both reach Loader, which is
        // why the callback checks m_Menu again.
        if (m_Menu == null)
        {
            Loader.Instance.LoadPrefab("Common", "Com/MenuList", (GameObject item) =>
            {
                // A null load result ends the callback without calling fun, so a caller gets no
                // notice of a failed load.
                if (item == null) return;
                // If another request already filled m_Menu, this second copy is destroyed and the
                // caller still receives the cached one, keeping a single instance per prefab.
                if (m_Menu != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Menu = item;
                    // AddPrefab parents it under Global, resets its local scale and position,
                    // hides it and records it for FreePrefab.
                    AddPrefab(m_Menu);
                }
                if (fun != null)
                {
                    // The caller gets the shared cached object itself, inactive as AddPrefab left
                    // it, so changes a caller makes to it carry over to every later caller.
                    fun(m_Menu);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Menu);
            }
        }
    }
    /// <summary>
    /// 广播
    /// </summary>
    public void Load_Broadcast(Action<GameObject> fun)
    {
        // Same cache-or-load flow as Load_Menu, for the Broadcastor prefab under Com.
        if (m_Broadcast == null)
        {
            Loader.Instance.LoadPrefab("Common", "Com/Broadcastor", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Broadcast != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Broadcast = item;
                    AddPrefab(m_Broadcast);
                }
                if (fun != null)
                {
                    fun(m_Broadcast);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Broadcast);
            }
        }
    }

    /// <summary>
    /// 比赛旁观奖励
    /// </summary>
    public void Load_MatchReward(Action<GameObject> fun)
    {
        // Loaded from the Lobby group instead of GanDengYan; the caching and duplicate handling
        // match Load_Menu.
        if (m_MatchReward == null)
        {
            Loader.Instance.LoadPrefab("Lobby", "MatchRewardPanel", (GameObject item) =>
            {
                if (item == null) return;
                if (m_MatchReward != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_MatchReward = item;
                    AddPrefab(m_MatchReward);
                }
                if (fun != null)
                {
                    fun(m_MatchReward);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_MatchReward);
            }
        }
    }

    /// <summary>
    /// 比赛
    /// </summary>
    public void Load_Match(Action<GameObject> fun)
    {
        // The match panel follows the same single-copy rule: once cached, later calls return it
        // immediately without touching Loader.
        if (m_Match == null)
        {
            Loader.Instance.LoadPrefab("Lobby", "Panel_Match", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Match != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Match = item;
                    AddPrefab(m_Match);
                }
                if (fun != null)
                {
                    fun(m_Match);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Match);
            }
        }
    }

    /// <summary>
    /// 结算-四扣
    /// </summary>
    public void Load_End_SK4(Action<GameObject> fun)
    {
        // The settlement panel stays cached until FreePrefab, so each game end after the first
        // reuses the same object and whatever state was left on it.
        if (m_End == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "Account_GDY", (GameObject item) =>
            {
                if (item == null) return;
                if (m_End != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_End = item;
                    AddPrefab(m_End);
                }
                if (fun != null)
                {
                    fun(m_End);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_End);
            }
        }
    }

    /// <summary>
    /// 聊天
    /// </summary>
    public void Load_Chat(Action<GameObject> fun)
    {
        if (m_Chat == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "Chat_GDY", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Chat != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Chat = item;
                    AddPrefab(m_Chat);
                }
                if (fun != null)
                {
                    fun(m_Chat);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Chat);
            }
        }
    }

    /// <summary>
    /// Cached in its own field apart from the chat panel, so the chat panel and the chat display
    /// can both be loaded at the same time.
    /// </summary>
    public void Load_ChatShow(Action<GameObject> fun)
    {
        if (m_ChatShow == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "ChatShow_GDY", (GameObject item) =>
            {
                if (item == null) return;
                if (m_ChatShow != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_ChatShow = item;
                    AddPrefab(m_ChatShow);
                }
                if (fun != null)
                {
                    fun(m_ChatShow);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_ChatShow);
            }
        }
    }

    /// <summary>
    /// 加载声音-四扣
    /// </summary>
    public void Load_Sound(Action<GameObject> fun = null)
    {
        // The only loader here that reactivates its object after caching. fun is optional, so
        // callers can just request that the sound holder exist.
        if (m_Sound == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "Sound_GDY", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Sound != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Sound = item;
                    AddPrefab(m_Sound);
                    // Must come after AddPrefab, which deactivates the item; in the other order
                    // the sound object would stay hidden.
                    m_Sound.SetActive(true);
                }
                if (fun != null)
                {
                    fun(m_Sound);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Sound);
            }
        }
    }

    /// <summary>
    /// With the default null fun this only warms the cache: the prefab is still loaded, parented
    /// and hidden, and later calls get it at once.
    /// </summary>
    public void LoadEffect_Time(Action<GameObject> fun = null)
    {
        if (m_Effect_Time == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "Time", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_Time != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_Time = item;
                    AddPrefab(m_Effect_Time);
                }
                if (fun != null)
                {
                    fun(m_Effect_Time);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_Time);
            }
        }
    }
    /// <summary>
    /// 不出特效
    /// </summary>
    public void LoadEffect_NotSend(Action<GameObject> fun = null)
    {
        // One of the assets LoadScene waits for, so a completed load also checks whether the
        // switch into the game can finish.
        if (m_Effect_NotSend == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "NotSend", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_NotSend != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_NotSend = item;
                    AddPrefab(m_Effect_NotSend);
                }
                // Runs even when the loaded item was a discarded duplicate, because the gate only
                // looks at the cached fields, not at this item.
                LoadScene();
                if (fun != null)
                {
                    fun(m_Effect_NotSend);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_NotSend);
            }
        }
    }
    /// <summary>
    /// 不出角色
    /// </summary>
    /// <param name="fun"></param>
    public void LoadMode_NotSend(Action<GameObject> fun = null)
    {
        // The not-send character is a Spine skeleton prefab that needs its shader fixed up before
        // it is stored.
        if (m_Mode_NotSend == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "skeleton", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Mode_NotSend != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Mode_NotSend = item;
                    // Puts Global's Spine skeleton shader on the shared material, which changes it
                    // for every renderer using that material. The root must carry a MeshRenderer,
                    // or GetComponent returns null and this line throws before AddPrefab runs.
                    item.transform.GetComponent<MeshRenderer>().sharedMaterial.shader = Global.Instance.FindShader(ShaderType.Spine_Skeleton);
                    AddPrefab(m_Mode_NotSend);
                }
                // Part of the same gate as the not-send effect and the ready effect.
                LoadScene();
                if (fun != null)
                {
                    fun(m_Mode_NotSend);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Mode_NotSend);
            }
        }
    }

    /// <summary>
    /// 准备
    /// </summary>
    public void LoadEffect_Ready(Action<GameObject> fun = null)
    {
        // The third prefab asset LoadScene requires; its callback checks the gate in the same way.
        if (m_Effect_Ready == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "Ready", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_Ready != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_Ready = item;
                    AddPrefab(m_Effect_Ready);
                }
                // LoadScene tests m_Effect_Ready directly, so this call can complete the switch
                // when this is the last required asset to arrive.
                LoadScene();
                if (fun != null)
                {
                    fun(m_Effect_Ready);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_Ready);
            }
        }
    }
    /// <summary>
    /// 剩余牌数特效-四扣
    /// </summary>
    public void LoadEffect_CardNum(Action<GameObject> fun = null)
    {
        // The remaining-card-count effect is loaded only on demand and does not affect LoadScene.
        if (m_Effect_CardNum == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "CardNum", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_CardNum != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_CardNum = item;
                    AddPrefab(m_Effect_CardNum);
                }
                if (fun != null)
                {
                    fun(m_Effect_CardNum);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_CardNum);
            }
        }
    }
    /// <summary>
    /// Cached like the other effects; with fun left null, a call only preloads it.
    /// </summary>
    public void LoadEffect_UserInfo(Action<GameObject> fun = null)
    {
        if (m_Effect_UserInfo == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "UserInfo", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_UserInfo != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_UserInfo = item;
                    AddPrefab(m_Effect_UserInfo);
                }
                if (fun != null)
                {
                    fun(m_Effect_UserInfo);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_UserInfo);
            }
        }
    }
    /// <summary>
    /// Taken from the Common group's UI_Effect folder, not the GanDengYan group, but cached the
    /// same way.
    /// </summary>
    public void LoadEffect_PiPei(Action<GameObject> fun = null)
    {
        if (m_Effect_PiPei == null)
        {
            Loader.Instance.LoadPrefab("Common", "UI_Effect/pipei", (GameObject item) =>
             {
                 if (item == null) return;
                 if (m_Effect_PiPei != null)
                 {
                     GameObject.Destroy(item);
                 }
                 else
                 {
                     m_Effect_PiPei = item;
                     AddPrefab(m_Effect_PiPei);
                 }
                 if (fun != null)
                 {
                     fun(m_Effect_PiPei);
                 }
             }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_PiPei);
            }
        }
    }
    /// <summary>
    /// 坐庄特效
    /// </summary>
    /// <param name="fun"></param>
    public void LoadEffect_Bank(Action<GameObject> fun = null)
    {
        // Started by Load_Init but, unlike the other preloads there, it does not call LoadScene,
        // so entering the game never waits for it.
        if (m_Effect_Bank == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "Effect/zhuang_gandengyan", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_Bank != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_Bank = item;
                    AddPrefab(m_Effect_Bank);
                }
                if (fun != null)
                {
                    fun(m_Effect_Bank);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_Bank);
            }
        }
    }

    /// <summary>
    /// 报警特效
    /// </summary>
    public void LoadEffect_Warm(Action<GameObject> fun)
    {
        // Unlike most effect loaders, fun has no default and must be passed, though null is still
        // accepted and skipped.
        if (m_Effect_Warm == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "Effect/remind", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_Warm != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_Warm = item;
                    AddPrefab(m_Effect_Warm);
                }
                if (fun != null)
                {
                    fun(m_Effect_Warm);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_Warm);
            }
        }
    }
    /// <summary>
    /// 翻倍特效
    /// </summary>
    /// <param name="fun"></param>
    public void LoadEffect_Double(Action<GameObject> fun)
    {
        // The doubling effect is loaded lazily on first request; later calls reuse the one hidden
        // copy.
        if (m_Effect_Double == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "Effect/double_gandengyan", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_Double != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_Double = item;
                    AddPrefab(m_Effect_Double);
                }
                if (fun != null)
                {
                    fun(m_Effect_Double);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_Double);
            }
        }
    }

    /// <summary>
    /// 一轮结束特效
    /// </summary>
    /// <param name="fun"></param>
    public void LoadEffect_Round(Action<GameObject> fun)
    {
        // The round-end effect follows the same pattern, returning its cached copy after the first
        // load.
        if (m_Effect_Round == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "Effect/round_gandengyan", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_Round != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_Round = item;
                    AddPrefab(m_Effect_Round);
                }
                if (fun != null)
                {
                    fun(m_Effect_Round);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_Round);
            }
        }
    }
    /// <summary>
    /// 春天特效
    /// </summary>
    /// <param name="fun"></param>
    public void LoadEffect_Spring(Action<GameObject> fun)
    {
        // The spring effect is cached in m_Effect_Spring after its first successful load.
        if (m_Effect_Spring == null)
        {
            Loader.Instance.LoadPrefab("GanDengYan", "Effect/skill_chuntian", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_Spring != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_Spring = item;
                    AddPrefab(m_Effect_Spring);
                }
                if (fun != null)
                {
                    fun(m_Effect_Spring);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_Spring);
            }
        }
    }

    /// <summary>
    /// The match-start effect comes from the Common group's UI_Effect folder and is loaded only
    /// when first asked for.
    /// </summary>
    public void LoadEffect_MatchStart(Action<GameObject> fun)
    {
        if (m_Effect_MatchStart == null)
        {
            Loader.Instance.LoadPrefab("Common", "UI_Effect/bisaichang", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_MatchStart != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_MatchStart = item;
                    AddPrefab(m_Effect_MatchStart);
                }
                if (fun != null)
                {
                    fun(m_Effect_MatchStart);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_MatchStart);
            }
        }
    }

    /// <summary>
    /// The red-screen effect is also from Common's UI_Effect folder, loaded once and then reused.
    /// </summary>
    public void LoadEffect_RedScreen(Action<GameObject> fun)
    {
        if (m_Effect_RedScreen == null)
        {
            Loader.Instance.LoadPrefab("Common", "UI_Effect/beizha", (GameObject item) =>
            {
                if (item == null) return;
                if (m_Effect_RedScreen != null)
                {
                    GameObject.Destroy(item);
                }
                else
                {
                    m_Effect_RedScreen = item;
                    AddPrefab(m_Effect_RedScreen);
                }
                if (fun != null)
                {
                    fun(m_Effect_RedScreen);
                }
            }, null, true);
        }
        else
        {
            if (fun != null)
            {
                fun(m_Effect_RedScreen);
            }
        }
    }

    /// <summary>
    /// Picks a skill-effect cache by comparing index with GDY_skill members cast to int. Each case
    /// runs the same cache-or-load flow with its own field and Effect/skill_ path. An index that
    /// matches no case does nothing, and fun is never called. For example,
    /// (int)GDY_skill.Gdy_huojian loads Effect/skill_huojian once, and later calls receive
    /// m_Effect_huojian directly.
    /// </summary>
    public void FindEffect(int index, Action<GameObject> fun)
    {
        switch (index)
        {
            // The enum member Gdy_shunza is paired with the m_Effect_shunzi field and the
            // skill_shunzi prefab.
            case (int)GDY_skill.Gdy_shunza:
                if (m_Effect_shunzi == null)
                {
                    Loader.Instance.LoadPrefab("GanDengYan", "Effect/skill_shunzi", (GameObject item) =>
                    {
                        if (item == null) return;
                        if (m_Effect_shunzi != null)
                        {
                            GameObject.Destroy(item);
                        }
                        else
                        {
                            m_Effect_shunzi = item;
                            AddPrefab(m_Effect_shunzi);
                        }
                        if (fun != null)
                        {
                            fun(m_Effect_shunzi);
                        }
                    }, null, true);
                }
                else
                {
                    if (fun != null)
                    {
                        fun(m_Effect_shunzi);
                    }
                }
                break;
            case (int)GDY_skill.Gdy_liandui:
                if (m_Effect_liandui == null)
                {
                    Loader.Instance.LoadPrefab("GanDengYan", "Effect/skill_liandui", (GameObject item) =>
                    {
                        if (item == null) return;
                        if (m_Effect_liandui != null)
                        {
                            GameObject.Destroy(item);
                        }
                        else
                        {
                            m_Effect_liandui = item;
                            AddPrefab(m_Effect_liandui);
                        }
                        if (fun != null)
                        {
                            fun(m_Effect_liandui);
                        }
                    }, null, true);
                }
                else
                {
                    if (fun != null)
                    {
                        fun(m_Effect_liandui);
                    }
                }
                break;
            case (int)GDY_skill.Gdy_ruanzha:
                if (m_Effect_ruanzha == null)
                {
                    Loader.Instance.LoadPrefab("GanDengYan", "Effect/skill_ruanzha", (GameObject item) =>
                    {
                        if (item == null) return;
                        if (m_Effect_ruanzha != null)
                        {
                            GameObject.Destroy(item);
                        }
                        else
                        {
                            m_Effect_ruanzha = item;
                            AddPrefab(m_Effect_ruanzha);
                        }
                        if (fun != null)
                        {
                            fun(m_Effect_ruanzha);
                        }
                    }, null, true);
                }
                else
                {
                    if (fun != null)
                    {
                        fun(m_Effect_ruanzha);
                    }
                }
                break;
            case (int)GDY_skill.Gdy_yingzha:
                if (m_Effect_yingzha == null)
                {
                    Loader.Instance.LoadPrefab("GanDengYan", "Effect/skill_yingzha", (GameObject item) =>
                    {
                        if (item == null) return;
                        if (m_Effect_yingzha != null)
                        {
                            GameObject.Destroy(item);
                        }
                        else
                        {
                            m_Effect_yingzha = item;
                            AddPrefab(m_Effect_yingzha);
                        }
                        if (fun != null)
                        {
                            fun(m_Effect_yingzha);
                        }
                    }, null, true);
                }
                else
                {
                    if (fun != null)
                    {
                        fun(m_Effect_yingzha);
                    }
                }
                break;
            case (int)GDY_skill.Gdy_huojian:
                if (m_Effect_huojian == null)
                {
                    Loader.Instance.LoadPrefab("GanDengYan", "Effect/skill_huojian", (GameObject item) =>
                    {
                        if (item == null) return;
                        if (m_Effect_huojian != null)
                        {
                            GameObject.Destroy(item);
                        }
                        else
                        {
                            m_Effect_huojian = item;
                            AddPrefab(m_Effect_huojian);
                        }
                        if (fun != null)
                        {
                            fun(m_Effect_huojian);
                        }
                    }, null, true);
                }
                else
                {
                    if (fun != null)
                    {
                        fun(m_Effect_huojian);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Finishes the switch into this game only when the card table is non-empty and the not-send
    /// skeleton, not-send effect and ready effect are all cached. Because each of those loads calls
    /// it, the work happens on the call that finds the last of them present.
    /// </summary>
    public void LoadScene()
    {
        // m_Effect_Ready is tested through UnityEngine.Object's implicit bool conversion, which
        // behaves like the != null checks beside it.
        if (m_List_Card.Count > 0 && m_Mode_NotSend != null && m_Effect_NotSend != null && m_Effect_Ready)
        {
            // Finds the active object named Canvas_Sk and passes it, with GDY_UI_Main, to
            // Assist.GetComponentForce. GameObject.Find returns null when no active object has
            // that name.
            Assist.GetComponentForce<GDY_UI_Main>(GameObject.Find("Canvas_Sk"));

            // Hides dialogs through Global's Dialog with DialogType.None, then records and logs
            // the completion time taken from Time.time.
            Global.Instance.Dialog.Hide(DialogType.None);
            RoomResolveData.Instance.RecordMsg("切换到GDY完成!" + Time.time);
            Debug.Log("切换到GDY完成!" + Time.time);
        }
    }

    /// <summary>
    /// Loads the card sheet's sub-assets and stores each sprite under the number in its name.
    /// </summary>
    private void LoadCard()
    {
        NumList.LoadMultipleSprite("GanDengYan", "Common/gdy_card", (UnityEngine.Object[] objects) =>
        {
            // A null result leaves the table empty and skips LoadScene, so the gate stays closed.
            if (objects == null) return;
            for (int i = 0; i < objects.Length; i++)
            {
                // The entry named gdy_card is skipped, leaving only the individually numbered
                // sprites.
                if (objects[i].name == "gdy_card") continue;
                int id = 0;
                // TryParse leaves id at 0 when the trimmed name is not an integer. For example, "
                // 23 " becomes key 23, while a non-numeric name lands on key 0.
                int.TryParse(objects[i].name.Trim(), out id);
                // The first sprite for an id wins. Later ones with the same id, including several
                // non-numeric names that all map to 0, are ignored instead of making Add throw.
                if (!m_List_Card.ContainsKey(id))
                {
                    // The as cast stores null for an object that is not a Sprite, and FindCard
                    // then returns that null unchanged.
                    m_List_Card.Add(id, objects[i] as Sprite);
                }
            }
            // Runs even if no sprite was added; with an empty table LoadScene does nothing.
            LoadScene();
        }, 3);
    }

    /// <summary>
    /// Returns the preloaded sprite for index, falling back to Define.GetCardSprite when the table
    /// has no such key, such as before LoadCard's callback has run or after FreePrefab.
    /// </summary>
    public Sprite FindCard(int index)
    {
        if (!m_List_Card.ContainsKey(index))
        {
            return Define.GetCardSprite(index);
        }
        return m_List_Card[index];
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException for a key that is already registered, so a key must
    /// be removed through RemoveIEnumerator before it is reused. A null enumerator is silently
    /// ignored.
    /// </summary>
    public void AddIEnumerator(int key, System.Collections.IEnumerator t)
    {
        if (t != null)
        {
            m_IEnumeratorList.Add(key, t);
        }
    }

    /// <summary>
    /// Stops the stored coroutine on mono and forgets the key; an unknown key does nothing.
    /// StopCoroutine with an IEnumerator acts only on the behaviour running that coroutine, so mono
    /// must be that behaviour.
    /// </summary>
    public void RemoveIEnumerator(MonoBehaviour mono, int key)
    {
        if (m_IEnumeratorList.ContainsKey(key))
        {
            if (m_IEnumeratorList[key] != null)
            {
                mono.StopCoroutine(m_IEnumeratorList[key]);
            }
            m_IEnumeratorList.Remove(key);
        }
    }

    private void AddPrefab(GameObject item)
    {
        // Without Global there is nothing to parent to, so the item stays cached in its field as
        // loaded: not hidden, and not listed in m_CopyList for FreePrefab.
        if (Global.Instance == null)
        {
            return;
        }
        if (item != null)
        {
            // worldPositionStays false keeps the local values. Scale and position are then set
            // explicitly, while local rotation stays as the prefab had it.
            item.transform.SetParent(Global.Instance.gameObject.transform, false);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            // Hiding here is why callers receive inactive objects; Load_Sound reactivates its
            // object afterwards.
            item.SetActive(false);
            // Recording here is what lets FreePrefab reach every parented prefab, since the fields
            // alone are not walked.
            m_CopyList.Add(item);
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void FreePrefab()
    {
        // Walks the list backwards. Destroy is deferred to the end of the frame, so the objects
        // still exist for the rest of this frame.
        for (int i = m_CopyList.Count - 1; i >= 0; i--)
        {
            if (m_CopyList[i] != null)
            {
                GameObject.Destroy(m_CopyList[i]);
            }
        }
        // Emptied after the destroy pass, so a later AddPrefab starts a fresh record.
        m_CopyList.Clear();
        for (int i = m_List_Card.Count - 1; i >= 0; i--)
        {
            m_List_Card[i] = null;
        }
        // With the card table empty, LoadScene's card test fails until LoadCard runs again through
        // Load_Init, and FindCard meanwhile falls back to Define.GetCardSprite.
        m_List_Card.Clear();

        Debug.Log("------------------双扣保存删除---------------------");
        // Clearing the cached references last means the next loader call on any field Init resets
        // fetches a fresh prefab instead of handing out a destroyed one.
        Init();
    }
}
