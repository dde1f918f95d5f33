/*
 * Maps a LoginChannel to its ILoginProcess. Native and WeChat each get their own class, and any
 * other value logs a warning and falls back to LoginProcess_Native.
 */
using cn.sharesdk.unity3d;
using UnityEngine;

/// <summary>
/// 登陆器的工厂
/// </summary>
public class LoginProcessFactory
{
    public static ILoginProcess CreateLoginProcess(LoginChannel channel)
    {
        switch (channel)
        {
            case LoginChannel.Native:
                return new LoginProcess_Native();
            case LoginChannel.WeChat:
                return new LoginProcess_WeChat();
            default:
                Debug.LogWarning("<color=orange>[Warning]</color>---找不到指定渠道loginChannel:" + channel + ", 使用Native");
                return new LoginProcess_Native();
        }
    }
}
