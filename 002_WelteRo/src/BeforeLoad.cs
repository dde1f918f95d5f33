/*
 * Holds the client's Chinese user-facing message text as public string fields on Chinese. It also
 * exposes one shared BeforeLoad object that carries a Chinese instance and a list of message
 * strings. Callers reach the text through BeforeLoad.Instance.Chinese, and the first read of
 * Instance creates that object. Nothing in these classes fills or reads m_listMsg.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Every field is a public, writable instance field, so a caller can overwrite any message at
/// runtime, and everyone sharing the same Chinese object sees the change.
/// </summary>
public class Chinese
{
    // 男
    public string m_man         = "男";
    // 女
    public string m_woman       = "女";
    // 保密
    public string m_secret      = "保密";

    // 网络连接断开
    public string m_disConnectHall = "网络连接失败，请检查网络！";
    // 网络连接断开
    public string m_reConnectClient = "网络连接中...";
    // 网络断开后重连服务器
    public string m_reConnectServerSuccessful = "网络重连成功，请点击进入游戏";
    // 客户端异常退出后重连
    public string m_reConnectServerFailure = "游戏异常，请退回大厅";
    // 网络断开后重连次数过多
    public string m_endReconnect = "网络连接失败，是：退回大厅， 否：继续重连";
    // 金币过低，不能进入房间
    public string m_noRoomEnter = "金币不够，无法进入房间";
    // 金币过低，不能进入房间
    public string m_noEnoughGoldRoomEnter = "你所携带的金币不满足本房间进入条件！";
	// 下载大厅中文错误
	public string m_showDownloadChineseFailure = "获取资源失败,请联系管理员！";

    // 点击离开房间，退回到大厅
    public string m_clickExit = "是否离开房间";
    // 强行离开房间需要扣除费用
    public string m_strongBack = "强退需要扣除一定费用，是否强退";

    // 登录失败错误
    public string m_loginlErrorCode = "登录失败: 错误码 =";

    // 修改资料成功
    public string m_updateInfoSucceed = "用户信息修改成功";
    // 修改资料失败
    public string m_updateInfoFailure = "用户信息修改失败";

    // 用户密码修改成功
    public string m_updatePasswordSucceed = "密码修改成功";
    // 用户密码修改失败
    public string m_updatePasswordFailure = "密码修改失败";

    // 银行密码修改成功
    public string m_updateBankPasswordSucceed = "银行密码修改成功";
    // 银行密码修改失败
    public string m_updateBankPasswordFailure = "银行密码修改失败";

    // 银行操作成功
    public string m_updateOperationSucceed = "银行操作成功";
    // 银行操作失败
    public string m_updateOperationFailure = "银行操作失败";

    // 绑定帐号操作成功
    public string m_bindAccountSucceed = "绑定帐号成功";
    // 绑定帐号操作失败
    public string m_bindAccountFailure = "绑定帐号失败";

    // 存在新版本,强制更新
    public string m_haveUpdatedVersion = "发现新版本，点击确定立即更新，点击取消退出游戏";
    // 存在新版本,可以选择更新
    public string m_haveUpdatedSVersion = "发现新版本，点击确定体验新版本，点击取消继续使用老版本";

    // 坐下失败，房间币不足之类的错误
    public string m_sitDownFailure = "坐下失败:";

    //长度小于6
    public string m_passLengthLess6 = "密码长度不能小于6位！";

    //长度小于6
    public string m_accountLengthLess6 = "帐号长度不能小于6位！";

    // 修改密码两次，密码不一致
    public string m_passwordWithRePassword = "两次输入的新密码不一致！";

    // 长度小于6
    public string m_oldPassLengthLess6 = "旧密码长度不能小于6位！";

    // 长度小于6
    public string m_newPassLengthLess6 = "新密码长度不能小于6位！";

    // 网络断开连接，请退回大厅
    public string m_BreakLine = "网络已断开，请退回大厅!";

    //斗地主绝密界面
    public string m_DDZText1 = "您让对方";
    /// <summary>
    /// Like the field above, these strings start or end mid-phrase, so they read as a whole message
    /// only with other text or counts placed between them.
    /// </summary>
    public string m_DDZText2 = "对方让您";
    public string m_DDZText3 = "张牌, 对方再出";
    public string m_DDZText4 = "张牌, 您再出";

    // 破产赠送逻辑
    public string m_AddScore_1 = "您快破产了，系统赠送";
    /// <summary>
    /// These pieces likewise need a value placed before and after the middle fragment to form the
    /// full notice.
    /// </summary>
    public string m_AddScore_2 = "两，今天还有";
    public string m_AddScore_3 = "次机会";

    // 更新失败
    public string m_UpdateFail = "更新失败！";

    //金币不足
    public string m_ScoreNotEnough = "金币不足";

    /// <summary>
    /// The placeholders {0} and {1} mean this text must go through string.Format with two arguments
    /// before display, or the braces show as-is.
    /// </summary>
    public string m_FishingAFKTips = "由于您{0}分钟未操作\n\n系统将在{1}秒后离开游戏";

    public string m_LoadingError = "当前网络不稳定，点击确定重新连接！";

    public string m_ShieldSuccess = "禁言成功";
}

public class BeforeLoad
{
    /// <summary>
    /// Backing field for the lazy singleton; it stays null until Instance is first read.
    /// </summary>
    static BeforeLoad m_Instance = null;

    public static BeforeLoad Instance
    {
        get
        {
            // Creates the instance on the first read only, and every later read returns that same
            // object, so all callers share its Chinese and message list.
            if (m_Instance == null)
            {
                m_Instance = new BeforeLoad();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Public, and never filled or read in these classes, so its contents depend entirely on
    /// outside callers.
    /// </summary>
    public List<string> m_listMsg = new List<string>();
    Chinese m_chinese = new Chinese();

    public Chinese Chinese
    {
        get { return m_chinese; }
        // Replacing the object here does not update references already taken from the getter, so
        // those callers keep the old strings.
        set { m_chinese = value; }
    }
}
