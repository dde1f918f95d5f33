/*
 * Singleton holding the SDK components, which forces its GameObject's name to "SDKManager" so that
 * SDK messages addressed by that object name reach it.
 */
using UnityEngine;

/// <summary>
/// 功能模块管理器
/// </summary>
public class SDKManager : SingletonMonoBehaviour<SDKManager>
{
    public SDK_WM _wm;
    public ShareManager _share;
    protected override void Awake()
    {
        base.Awake();
        if(string.Compare(this.gameObject.name, "SDKManager") != 0)
        {
            Debug.LogWarning("<color=orange>[Warning]对象名称必须为SDKManager, 这样才能收到其他SDK的事件；同时如果其他SDK需要向Unity发送消息，也是用这个去接收</color>");
            this.gameObject.name = "SDKManager";
        }
    }

}
