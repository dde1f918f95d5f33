/*
 * Drives scene switches and the setup that follows them. ToGameScene fires the before-change event
 * and starts an asynchronous load through Loader, whose AsyncOperation is kept in m_SenceProgress;
 * ToGameSceneInternal starts a load directly through Unity. Unity's OnLevelWasLoaded maps the
 * active scene's name to m_CurSence and reports 0.9 progress. LateUpdate polls the stored
 * operation and, once it is done, runs AfterLoadScene, which does per-scene setup based on
 * m_CurSence and reports 1.0. The hall scene gets no reports through LoadSceneProgress.
 */
using System;
using System.Collections.Generic;
using DRAVOLIN.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneManager : MonoBehaviour
{
    private Dictionary<string, LoadProgressType> m_LoadScene = new Dictionary<string, LoadProgressType>();

    /// <summary>
    /// Pending load operation polled by LateUpdate. Null means no load is being tracked, and
    /// AfterLoadScene resets it so the post-load setup runs once per load.
    /// </summary>
    private AsyncOperation m_SenceProgress;


    private string m_CurSceneName = string.Empty;
    /// <summary>
    /// Set by OnLevelWasLoaded from the loaded scene's name. It keeps its previous value when the
    /// name matches none of the known scenes.
    /// </summary>
    public SceneEnum m_CurSence;

    public SceneManagerEvent _event = new SceneManagerEvent();

    public Action LobbyReadyEvent;

    public Action<float> LoadSceneProgress;

    public Action<string> LoadSceneCallBack;

    public Action<float> LoadHallProgress;

    /// <summary>
    /// Per-scene setup after a tracked load finishes. It branches on m_CurSence, so it acts on
    /// whatever OnLevelWasLoaded last assigned.
    /// </summary>
    private void AfterLoadScene()
    {
        Global.Instance.Dialog.Hide(DialogType.None);
        if (m_CurSence == SceneEnum.Scene_Hall)
        {
            Player.Instance.personalRoomData.ResetData();
            RoomResolveData.Instance.RecordMsg("切换到大厅完成!");
            Global.Instance.Dialog.ClearAllDialog();
            Global.Instance.PrefabManager.SceneHall_View();
            LobbyResolveData.Instance.CalculateScore();
            Global.Instance.SoundManager.PlayBackground("beijing2");
            Player.Instance.personalRoomData.ResetData();
        }
        else if (m_CurSence == SceneEnum.Scene_DA)
        {
            Debug.Log("<color=blue><size=10>[Log]</size></color>切换到打大A完成！");
            Assist.GetComponentForce<DA_SceneMain>(GameObject.Find("Main Camera")).enabled = true;
            Global.Instance.Dialog.Hide(DialogType.None);
        }

        m_SenceProgress = null;

        // Compares enum values numerically, so only scenes valued above Scene_Waitting tell
        // RoomResolveData that the game scene has loaded, and only when that singleton exists.
        if (m_CurSence > SceneEnum.Scene_Waitting)
        {
            Debug.Log("场景加载完成。。。。。。。。。。。。。。。。。。。。。。。time = " + Time.time);
            if (RoomResolveData.Instance != null)
            {
                Debug.Log("场景加载完成 通知底层。。。。。。。。。。。。。。。。。。。。。。。");
                RoomResolveData.Instance.OnSetGameSceneLoaded(true);
            }
        }
        // Completes the progress report begun at 0.9 in OnLevelWasLoaded. The hall is excluded in
        // both places.
        if (m_CurSence!=SceneEnum.Scene_Hall&&LoadSceneProgress!=null)
        {
            LoadSceneProgress(1f);
        }
    }

    private void LateUpdate()
    {
        if (m_SenceProgress == null)
            return;
        // Polls every frame until the operation reports done. AfterLoadScene then nulls the field,
        // which stops further calls.
        if (m_SenceProgress.isDone)
        {
            AfterLoadScene();
        }
    }

    private void OnLevelWasLoaded(int level)
    {
        if (Global.Instance != null && Global.Instance.Dialog != null)
            Global.Instance.Dialog.gameObject.SetActive(false);
        Core.Loger.Show("Scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " Loaded !");
        Debug.Log("Scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " Loaded ! time = " + Time.time);

        Global.Instance.Umeng.StartLevel(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        RoomResolveData.Instance.RecordMsg("当关卡被加载 name = " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        string sName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // Names are compared ignoring case, so "lobby" also selects the hall branch.
        if (string.Compare(sName, "Lobby", true) == 0)
        {
            m_CurSence = SceneEnum.Scene_Hall;
            Player.Instance.Init();
            GlobalLobby goLobbyMain = Assist.GetComponentForce<GlobalLobby>(GameObject.Find("Canvas_Lobby"));

            Global.Instance.PrefabManager.SceneHall_Loaded();
            OnlineRewardData.Instance.curTime = 0;
        }
        else if (string.Compare(sName, "DaDaA", true) == 0)
        {
            m_CurSence = SceneEnum.Scene_DA;
        }
        else if (string.Compare(sName, "Fishing", true) == 0)
        {
            m_CurSence = SceneEnum.Scene_FISHING;
        }
        else if (string.Compare(sName, "Scene_GDY", true) == 0)
        {
            m_CurSence = SceneEnum.Scene_GDY;
            GDY_Prefab.Instance.Load_Init();
        }

        else if (string.Compare(sName, Define.SceneName_WHMJ, true) == 0)
        {
            m_CurSence = SceneEnum.Scene_WHMJ;
        }


        // Non-hall scenes report 0.9 here. AfterLoadScene raises this to 1 once the tracked
        // operation is done.
        if (m_CurSence!=SceneEnum.Scene_Hall&&LoadSceneProgress!=null)
        {
            LoadSceneProgress(0.9f);
        }
        // Frees assets no longer referenced after the switch, then forces a garbage collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// 加载场景
    /// </summary>
    public void LoadScene(string mModulName, string mRelativePath, string mSceneName, Action fun = null)
    {
        if (fun != null) fun();
    }

    /// <summary>
    /// 切换到游戏场景
    /// </summary>
    public void ToGameScene(string mModulName, string mRelativePath, string mSceneName)
    {
        // Destroys all UGUI windows and notifies subscribers before the load starts.
        _event.OnBeforeChangeSceneEvent();
        Loader.Instance.LoadSceneAsync(mModulName, mRelativePath, mSceneName, (ao) =>
        {
            // Stored so that LateUpdate can detect completion and run AfterLoadScene.
            m_SenceProgress = ao;
        });
    }

    public void ToGameSceneInternal(string mSceneName)
    {
        RoomResolveData.Instance.RecordMsg("开始切换场景 name = " + mSceneName);
        Debug.Log("开始切换场景 name = " + mSceneName + " time = " + Time.time);

        RoomBtnData.Instance.SaveBtn();
        m_CurSceneName = mSceneName;
        // Unlike ToGameScene, this path skips the before-change event and loads by scene name
        // straight through Unity.
        m_SenceProgress = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(mSceneName);
    }

    public void ToHallScene()
    {
        Debug.Log("--------- Start to Load Lobby Scene ---------");
        ShowLobby();
    }

    public void ShowLobby()
    {
        // "Lobby" serves as both the module and the scene name, with an empty relative path.
        ToGameScene("Lobby", string.Empty, "Lobby");
        Global.Instance.Dialog.Hide(DialogType.NeedGold);
        RoomResolveData.Instance.RecordMsg("开始切换到大厅场景!");
    }

    public void PlayRandomBgSound()
    {
    }

    public class SceneManagerEvent
    {
        public delegate void OnBeforeChangeScene();

        public event OnBeforeChangeScene _eventOnBeforeChangeScene;

        public void OnBeforeChangeSceneEvent()
        {
            // Runs first, so the UGUI destroy happens even when no handler is subscribed.
            SingletonMonoBehaviour<UGUIManager>.Instance.DestroyAll();
            if (_eventOnBeforeChangeScene != null)
                _eventOnBeforeChangeScene();
        }
    }

    private enum LoadProgressType
    {
        start = 0,
        loading = 1,
        end = 2
    }
}
