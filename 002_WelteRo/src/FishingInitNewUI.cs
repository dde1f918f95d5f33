/*
 * Starts the fishing scene UI. Start raises the UI camera depth to 10, clears PauseAllCast and
 * shows the main fishing frame, calling its OnFrameLoad. Each Update checks the task list. The
 * first time it has items while _MainUI exists, the task frame is shown with the first task, and
 * showtask prevents this from happening again for this component.
 */
using UnityEngine;
using DRAVOLIN.UI;
using WelteRo;
using System;

public class FishingInitNewUI : MonoBehaviour
{


    private Camera uRootCamera;
    private bool showtask = false;
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        uRootCamera = SingletonMonoBehaviour<UGUIManager>.Instance.cameraUI;
        uRootCamera.depth = 10;

        WelteRo.FireThing_BulletBase.PauseAllCast = false;
        
        SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_UIFrameFishingMain_BY, item =>
        {
            item.OnFrameLoad();
        });

    }

    private void LoadReady()
    {

    }

    private static Action<IFrame<UGUIFrameID>> pi;

    // Update is called once per frame
    void Update()
    {
        var fList = FishingTaskMoudleManager.Instance.ReturnTheTaskList();
        if (fList.Count > 0)
        {
            if (!showtask && WelteRoScene.Instance._MainUI != null)
            {
                SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_UIFrameFishingTask_BY, item =>
                {
                    // The loaded frame must be a FishingTaskUIContiner; it receives only fList[0].
                    var fuc = item as FishingTaskUIContiner;
                    fuc.UpdateTaskPanelUI(fList[0]);
                });

                showtask = true;
            }

        }
    }
}
