/*
 * Singleton over KKSendNetMsgCtrlBase that keeps the first instance and destroys later duplicates.
 * base.Awake still runs for a duplicate, because Destroy only takes effect at the end of the
 * frame.
 */
using UnityEngine;

namespace WelteRo
{
    /// <summary>
    /// 处理向服务器发起请求核心组件
    /// </summary>
    public class WelteRoSendNetMsgCtrler : KKSendNetMsgCtrlBase
    {
        private static WelteRoSendNetMsgCtrler _Instance;
        public static WelteRoSendNetMsgCtrler Instance
        {
            get { return _Instance; }
        }
        protected override void Awake()
        {
            if (_Instance == null)
            {
                _Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }

            base.Awake();
        }
    }
}
