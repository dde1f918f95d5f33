// Stand-in for WeChat sign-in behind the Android activity's "OnWxLogin" call: there is no WeChat here, so the user comes
// from the WECHAT_USER setting (the JSON the SDK hands back: userId, nick_name, gender, picture_small); without one the
// sign-in fails. Answers through the plug-in's UnitySendMessage.
using System;
using System.Linq;
using UnityEngine;

public static class WeChat
{
    /// <summary>The WeChat user of the WECHAT_USER setting, as the SDK's JSON; null or empty without one.</summary>
    public static string User => Environment.GetEnvironmentVariable("WECHAT_USER");

    public static void Login()
    {
        var user = User;
        string method = string.IsNullOrEmpty(user) ? "OnYSDKLoginFailCallBack" : "OnYSDKLoginSucessCallBack";
        var go = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
            .FirstOrDefault(c => Engine.Method(c.GetType(), method, 1) != null)?.gameObject;
        if (go != null) go.SendMessage(method, string.IsNullOrEmpty(user) ? "微信登录失败：没有微信用户" : user);
    }
}
