/*
 * Wraps the ShareSDK component on the same GameObject as a singleton. Awake binds the SDK's five
 * result callbacks to private handlers. Each handler logs the outcome and passes the unchanged
 * arguments on to the matching event on _event, so other classes such as ShareDialog subscribe
 * there instead of to the SDK. The class also exposes request methods and two ways to share: a
 * custom link through ShareMWContent and a screen capture through ShareScreenShotByRect.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;
using System.Collections.Generic;
using System.IO;

public class ShareManager : SingletonMonoBehaviour<ShareManager>
{
    /// <summary>
    /// Fan-out point for SDK results: each public event has a matching method that raises it only
    /// when it has subscribers, so the handlers below can forward results without null checks.
    /// </summary>
    public class ShareManagerEvent
    {
        public delegate void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);
        public delegate void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);
        public delegate void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);
        public delegate void OnGetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);
        public delegate void OnFollowFriendResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);

        public event OnAuthResultHandler _eventOnAuthResultHandler;
        public event OnShareResultHandler _eventOnShareResultHandler;
        public event OnGetUserInfoResultHandler _eventOnGetUserInfoResultHandler;
        public event OnGetFriendsResultHandler _eventOnGetFriendsResultHandler;
        public event OnFollowFriendResultHandler _eventOnFollowFriendResultHandler;

        public void OnAuthResultHandlerEvent(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            if (_eventOnAuthResultHandler != null)
            {
                _eventOnAuthResultHandler(reqID, state, type, result);
            }
        }

        public void OnShareResultHandlerEvent(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            if (_eventOnShareResultHandler != null)
            {
                _eventOnShareResultHandler(reqID, state, type, result);
            }
        }

        public void OnGetUserInfoResultHandlerEvent(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            if (_eventOnGetUserInfoResultHandler != null)
            {
                _eventOnGetUserInfoResultHandler(reqID, state, type, result);
            }
        }

        public void OnGetFriendsResultHandlerEvent(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            if (_eventOnGetFriendsResultHandler != null)
            {
                _eventOnGetFriendsResultHandler(reqID, state, type, result);
            }
        }

        public void OnFollowFriendResultHandlerEvent(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            if (_eventOnFollowFriendResultHandler != null)
            {
                _eventOnFollowFriendResultHandler(reqID, state, type, result);
            }
        }
    }

    ShareSDK ssdk;

    /// <summary>
    /// Created together with the manager, so subscribers can attach even before Awake has bound the
    /// SDK.
    /// </summary>
    public ShareManagerEvent _event = new ShareManagerEvent();

    /// <summary>
    /// Assigned in Awake; reading it before this manager's Awake has run returns null.
    /// </summary>
    public ShareSDK SSDK
    {
        get
        {
            return ssdk;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // The ShareSDK component must be on this GameObject, or the handler assignments below
        // throw.
        ssdk = this.GetComponent<ShareSDK>();
        ssdk.authHandler = new ShareSDK.EventHandler(OnAuthResultHandler);
        ssdk.shareHandler = new ShareSDK.EventHandler(OnShareResultHandler);
        ssdk.showUserHandler = new ShareSDK.EventHandler(OnGetUserInfoResultHandler);
        ssdk.getFriendsHandler = new ShareSDK.EventHandler(OnGetFriendsResultHandler);
        ssdk.followFriendHandler = new ShareSDK.EventHandler(OnFollowFriendResultHandler);
        // Writes the bundled icon to persistent storage once, so that ShareMWContent and
        // ShareDialog can pass a file path to ShareContent.
        string imagePath = Application.persistentDataPath + "/icon.png";
        if (!File.Exists(imagePath))
        {
            Texture2D image = Resources.Load("Texture/icon") as Texture2D;
            File.WriteAllBytes(imagePath, image.EncodeToPNG());
        }
    }

    /// <summary>
    /// Thin pass-throughs to the SDK; the results of Authorize and GetUserInfo come back through
    /// the handlers below.
    /// </summary>
    public bool IsAuthorized(PlatformType platform)
    {
        return ssdk.IsAuthorized(platform);
    }

    public void Authorize(PlatformType platform)
    {
        ssdk.Authorize(platform);
        DRAVOLIN.Debug.Log("开始请求授权");
    }

    public void GetUserInfo(PlatformType platform)
    {
        ssdk.GetUserInfo(platform);
        DRAVOLIN.Debug.Log("开始请求获取信息");
    }

    //获取好友列表
    public void GetFriendList(PlatformType platform)
    {
        ssdk.GetFriendList(platform, 15, 0);
    }
    public void AddFriend(PlatformType platform, string name)
    {
        ssdk.AddFriend(platform, name);
    }

    #region 响应
    //授权回调接口
    void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // Each handler builds a tip from the state; a state other than Success, Fail or Cancel
        // leaves only the prefix, and the event is raised in every case.
        string strTips = "授权：";
        if (state == ResponseState.Success)
        {
            strTips += "成功";
        }
        else if (state == ResponseState.Fail)
        {
            strTips += "失败";
        }
        else if (state == ResponseState.Cancel)
        {
            strTips += "取消";
        }
        
        DRAVOLIN.Debug.Log(strTips + "   " + MiniJSON.jsonEncode(result));
        _event.OnAuthResultHandlerEvent(reqID, state, type, result);
    }

    //获取用户信息回调接口
    void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        string strTips = "获取用户信息：";
        if (state == ResponseState.Success)
        {
            strTips += "成功";

            // On success the result is logged here and again below, so it appears twice.
            DRAVOLIN.Debug.Log(strTips + ":" + MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            strTips += "失败";
        }
        else if (state == ResponseState.Cancel)
        {
            strTips += "取消";
        }
        
        DRAVOLIN.Debug.Log(strTips + "   " + MiniJSON.jsonEncode(result));
        _event.OnGetUserInfoResultHandlerEvent(reqID, state, type, result);
    }

    //分享回调
    void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        string strTips = "分享：";
        if (state == ResponseState.Success)
        {
            strTips += "成功";
        }
        else if (state == ResponseState.Fail)
        {
            strTips += "失败";
        }
        else if (state == ResponseState.Cancel)
        {
            strTips += "取消";
        }
        
        DRAVOLIN.Debug.Log(strTips + "   " + MiniJSON.jsonEncode(result));
        
        _event.OnShareResultHandlerEvent(reqID, state, type, result);
    }

    //获取用户关系链回调
    void OnGetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        string strTips = "获取好友：";
        if (state == ResponseState.Success)
        {
            strTips += "成功";
        }
        else if (state == ResponseState.Fail)
        {
            strTips += "失败";
        }
        else if (state == ResponseState.Cancel)
        {
            strTips += "取消";
        }
        
        // Unlike the auth, user info and share handlers, this handler logs the Hashtable directly
        // rather than as JSON.
        DRAVOLIN.Debug.Log(strTips + "   " + result);
        _event.OnGetFriendsResultHandlerEvent(reqID, state, type, result);
    }

    //关注用户回调
    void OnFollowFriendResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        string strTips = "关注：";
        if (state == ResponseState.Success)
        {
            strTips += "成功";
        }
        else if (state == ResponseState.Fail)
        {
            strTips += "失败";
        }
        else if (state == ResponseState.Cancel)
        {
            strTips += "取消";
        }
        
        DRAVOLIN.Debug.Log(strTips + "   " + result);
        _event.OnFollowFriendResultHandlerEvent(reqID, state, type, result);
    }
    #endregion

    /// <summary>
    /// 全部分享内容自定义
    /// </summary>
    /// <param name="strTitle"></param>
    /// <param name="strDesc"></param>
    /// <param name="strURLParams"></param>
    public void ShareMWContent(string strTitle, string strDesc, string strURLParams)
    {
        // Builds a share from caller text. The link is the configured share URL, or mwShareUrl
        // plus "?x=0" as the fallback, followed by gameId=dda, the user ID and strURLParams; the
        // title link still uses ShareUrl. For example, SHARE_URLPARAMS filled with 1 and 12 ends
        // the link with "&shareUser=123&pageType=1&pageParam=12".
        string imagePath = Application.persistentDataPath + "/icon.png";
        ShareContent content = new ShareContent();
        content.SetImagePath(imagePath);
        content.SetTitle(strTitle);
        string webShareUrl = WebGameDefine.Instance.GetKeyValue(Define.WGameDefineID_ShareURL, Define.mwShareUrl + "?x=0");
        content.SetTitleUrl(Define.ShareUrl);
        string urlContent = string.Format(webShareUrl +
            "&gameId=dda" + 
            "&shareUser=" + Player.Instance.dwUserID +
            "&" + strURLParams);
        content.SetUrl(urlContent);
        content.SetShareType(4);
        // An empty description sets no text; strDesc must not be null because its Length is read.
        if (strDesc.Length > 0)
        {
            content.SetText(strDesc);
        }
        ssdk.ShowPlatformList(null, content, 100, 100);
        DRAVOLIN.Debug.Log("<color=cyan>ShareMWURL:" + urlContent + "</color>");
    }

    /// <summary>
    /// A coroutine to start with StartCoroutine. It captures the screen area between the two corner
    /// transforms, as seen by cam, into shareTmp.png. The callback then shares that file and runs
    /// ationAfterShare right after the platform list opens, not after the share result arrives.
    /// </summary>
    public IEnumerator ShareScreenShotByRect(Transform trLB,Transform trRT, Camera cam,System.Action ationAfterShare = null)
    {
        string strImgPath = Application.persistentDataPath + "/shareTmp.png";
        DRAVOLIN.Debug.Log("<color=cyan>分享截图:" + strImgPath + "</color>");
        yield return evleren.ToolsUseful.CaptureByRect(trLB, trRT, cam, strImgPath, (filename, tex) =>
        {
            ShareContent content = new ShareContent();
            content.SetImagePath(filename);
            content.SetShareType(2);
            ssdk.ShowPlatformList(null, content, 100, 100);
            if (ationAfterShare != null)
            {
                ationAfterShare();
            }
        });
    }
}
