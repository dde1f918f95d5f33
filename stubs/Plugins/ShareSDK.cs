// Stand-in for the ShareSDK Unity plug-in (cn.sharesdk.unity3d): no phone and no platform apps, so every request is answered Fail or Cancel
// through its handler; a share goes out through WeChat as the WeChat client would send it for the user of the WECHAT_USER setting (as the
// WeChat sign-in stand-in reads it): success with that user, failure without one; a test may give the result instead (Given).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { Unknown = 0, WeChat = 22, WeChatMoments = 23, QQ = 24 }
    public enum ResponseState { Begin = 0, Success = 1, Fail = 2, Cancel = 3 }

    public class ShareContent
    {
        public readonly Hashtable content = new Hashtable();
        public void SetText(string text) => content["text"] = text;
        public void SetTitle(string title) => content["title"] = title;
        public void SetTitleUrl(string url) => content["titleUrl"] = url;
        public void SetUrl(string url) => content["url"] = url;
        public void SetImagePath(string path) => content["imagePath"] = path;
        public void SetShareType(int type) => content["type"] = type;
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);
        public EventHandler authHandler, shareHandler, showUserHandler, getFriendsHandler, followFriendHandler;
        int reqID;
        readonly List<System.Action> answers = new List<System.Action>();

        // The answer comes on a later frame, as from the phone.
        void Answer(System.Func<EventHandler> handler, ResponseState state, PlatformType type, string why)
        {
            int id = ++reqID;
            var error = new Hashtable { ["error_msg"] = why };
            answers.Add(() => handler()?.Invoke(id, state, type, error));
        }

        void Update()
        {
            var now = answers.ToArray();
            answers.Clear();
            foreach (var a in now) a();
        }

        public bool IsAuthorized(PlatformType platform) => false;
        public void Authorize(PlatformType platform) => Answer(() => authHandler, ResponseState.Fail, platform, "no " + platform + " client on this device");
        public void GetUserInfo(PlatformType platform) => Answer(() => showUserHandler, ResponseState.Fail, platform, platform + " is not authorized");
        public void GetFriendList(PlatformType platform, int count, int page) => Answer(() => getFriendsHandler, ResponseState.Fail, platform, platform + " is not authorized");
        public void AddFriend(PlatformType platform, string account) => Answer(() => followFriendHandler, ResponseState.Fail, platform, platform + " is not authorized");
        /// <summary>Set by a test only: how the user's share ends, in place of the WeChat client's answer.</summary>
        public static ResponseState? Given;
        public static ShareContent LastShared;
        public void ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            LastShared = content;
            bool user = !string.IsNullOrEmpty(WeChat.User);
            var state = Given ?? (user ? ResponseState.Success : ResponseState.Fail);
            var type = platforms != null && platforms.Length > 0 ? platforms[0] : PlatformType.WeChat;
            Answer(() => shareHandler, state, type, state == ResponseState.Success ? null : Given != null ? "no platform was chosen" : "no WeChat user to share as");
        }
    }
}
