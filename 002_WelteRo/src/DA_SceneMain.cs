/*
 * Drives the scene's lifecycle. Awake caps the frame rate and subscribes the sound-volume reset.
 * OnEnable moves scene objects only in the formal scene, then starts the runtime, timers, UI
 * manager and fonts. Update passes the elapsed tick time to the UI and data managers, and
 * OnDestroy shuts both down and removes the subscription.
 */
using UnityEngine;
using DRAVOLIN.DaA;


public class DA_SceneMain : MonoBehaviour
{
    uint m_FrameTick;

    public DA_SceneObjectMgr _sceneObjectMgr;

    void OnEnable()
    {
        if(SingletonMonoBehaviour<DaASceneCtrl>.Instance._scene == DaAScene.Formal)
        {
            _sceneObjectMgr.Init();
            _sceneObjectMgr.Move();
        }

        DA_SceneRuntime.Init();
        GlobalTimer.GlobalInit();
        // Seeding the tick here makes the first Update measure time since enabling rather than
        // since zero.
        m_FrameTick = Utility.GetTickCount();

        Debug.Log("打大A 开始 加载场景-------------------------");

        Singleton<DA_SceneUIMgr>.Instance.Init();
        FontConfig.load();
    }

    // Update is called once per frame
    void Update()
    {
        uint newTick = Utility.GetTickCount();
        // Unsigned subtraction still yields the elapsed ticks if the counter wraps between frames.
        float frameTime = Utility.TickToFloat((newTick - m_FrameTick));
        m_FrameTick = newTick;

        Singleton<DA_SceneUIMgr>.Instance.Update(frameTime);
        Singleton<DA_SceneDataMgr>.Instance.Update(frameTime);
    }

    void OnDestroy()
    {
        Debug.Log("销毁场景++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
        Singleton<DA_SceneUIMgr>.Instance.OnDestroy();
        Singleton<DA_SceneDataMgr>.Instance.ShutDown();
        LobbyResolveData.Instance.Event_RoomSoundSet -= Singleton<DA_SceneSoundPlay>.Instance.ResetVolume;
    }

    void Awake()
    {
        Application.targetFrameRate = 40;
        LobbyResolveData.Instance.Event_RoomSoundSet += Singleton<DA_SceneSoundPlay>.Instance.ResetVolume;
    }
}
