/*
 * Dialog that opens the ShareSDK platform picker with a link to the game. Awake takes the SDK from
 * the ShareManager singleton, subscribes to its five result events and makes sure an icon PNG
 * exists in persistent storage. OnDestroy removes the same subscriptions. Show animates the dialog
 * in, builds the share content and hides the global dialog.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;
using System.IO;
using DRAVOLIN;


public class ShareDialog : BaseDialog {
    Texture2D image;
    ShareSDK ssdk;
    string imagePath;

    private bool m_bAwak = false;

    void Awake()
    {
        // ShareManager's Awake must already have run, because that is where SSDK is assigned;
        // otherwise ssdk is null here.
        ssdk = SingletonMonoBehaviour<ShareManager>.Instance.SSDK;
        base.Awake();
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnAuthResultHandler += OnAuthResultHandler;
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnShareResultHandler += OnShareResultHandler;
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnGetUserInfoResultHandler += OnGetUserInfoResultHandler;
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnGetFriendsResultHandler += OnGetFriendsResultHandler;
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnFollowFriendResultHandler += OnFollowFriendResultHandler;
        imagePath = Application.persistentDataPath + "/icon.png";
        // The icon is written once from the Texture/icon resource so that the share content can
        // point at a file path; later runs reuse the file.
        if (!File.Exists(imagePath))
        {
            image = Resources.Load("Texture/icon") as Texture2D;
            File.WriteAllBytes(imagePath, image.EncodeToPNG());
        }
        RoomResolveData.Instance.RecordMsg("ShareManager Awak");
	    // Deactivating here keeps the dialog hidden until Show activates it again.
	    gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        // Removing each handler added in Awake stops the singleton's events from calling into this
        // destroyed dialog.
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnAuthResultHandler -= OnAuthResultHandler;
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnShareResultHandler -= OnShareResultHandler;
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnGetUserInfoResultHandler -= OnGetUserInfoResultHandler;
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnGetFriendsResultHandler -= OnGetFriendsResultHandler;
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnFollowFriendResultHandler -= OnFollowFriendResultHandler;
    }
    public void Show()
    {
        gameObject.SetActive(true);
        base.Show();
        Share();
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    public void Share()
    {
        imagePath = Application.persistentDataPath + "/icon.png";
        RoomResolveData.Instance.RecordMsg("点击分享: image = " + System.IO.File.Exists(imagePath));
        ShareContent content = new ShareContent();
        content.SetImagePath(imagePath);
        content.SetTitle(Define.ShareTitle);
        content.SetTitleUrl(Define.ShareUrl);
        content.SetUrl(Define.ShareUrl);
        // The fallback URL ends in "?x=0" so that the parameters appended next can begin with "&";
        // for user 123 the result is the base URL plus "&gameId=whmj&shareUser=123".
        string webShareUrl = WebGameDefine.Instance.GetKeyValue(Define.WGameDefineID_ShareURL, Define.ShareUrl + "?x=0");
        string urlContent = string.Format("{0}{1}", webShareUrl,
            "&gameId=whmj" +
            "&shareUser=" + Player.Instance.dwUserID);
        content.SetUrl(urlContent);
        content.SetShareType(4);
        ssdk.ShowPlatformList(null, content, 100, 100);
    }

    /// <summary>
    /// These calls pass straight to the SDK; their results come back through the ShareManager
    /// events subscribed in Awake, whose handlers here do nothing.
    /// </summary>
    public void Authorize(PlatformType platform)
    {
        ssdk.Authorize(platform);
    }

    public void GetUserInfo(PlatformType platform)
    {
        ssdk.GetUserInfo(platform);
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
    }

    //获取用户信息回调接口
    void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
    }

    //分享回调
    void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
    }

    //获取用户关系链回调
    void OnGetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
    }

    //关注用户回调
    void OnFollowFriendResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
    }
    #endregion
}
