/*
 * Spots the app coming back after a pause and then resumes networking. Two flags track the order
 * of callbacks: the first pause sets isPause, the next focus or pause sets isFocus, and the focus
 * call after that runs resumeList and clears both flags. OnEnable resets the flags, so the
 * sequence starts over each time the component is enabled.
 */
using UnityEngine;

public class PhoneEvent : MonoBehaviour
{
    bool isPause;

    bool isFocus;
    // Use this for initialization
    void OnEnable ()
    {
        isPause = false;
        isFocus = false;
	}
	
    /// <summary>
    /// Only the first pause of a cycle calls pauseTime. Another pause while already paused sets
    /// isFocus, so the next focus call resumes.
    /// </summary>
    void OnApplicationPause()
    {
        if(!isPause)
        {
            pauseTime();
        }
        else
        {
            isFocus = true;
        }
        isPause =true;

    }

    // 获取应用程序是否获得或失去焦点
    void OnApplicationFocus()
    {
        // Example: with pause, focus, focus, the first focus only sets isFocus and the second runs
        // resumeList. After resuming, isPause is false, so the second check below is skipped.
        if(isFocus)
        {
            resumeList();
            isPause = false;
            isFocus = false;
            
        }
        if (isPause)
        {
            isFocus = true;
        }
    }

    // 暂停数据
    void pauseTime()
    {

    }

    /// <summary>
    /// Resumes the game, then handles two one-shot flags. Each flag is cleared before its hall
    /// reconnect, so each request goes out once per time the flag is set.
    /// </summary>
    void resumeList()
    {
        Debug.Log("启动手机时，事件");
        Global.Instance.NetworkManager.RusumeGame();
        if (SdkToIOS.isOpenPlatform)
        {
            SdkToIOS.isOpenPlatform = false;
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.UserMoney);
        }

        if( Define.bRequestTask == true )
        {
            Define.bRequestTask = false;
            Global .Instance .NetworkManager .SendConnect(SceneEnum .Scene_Hall ,NetDetailType .Task_Info );
        }
    }
}
