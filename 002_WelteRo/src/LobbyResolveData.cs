/*
 * Decodes lobby server packets and sends lobby requests through one shared instance.
 * ResolveDataInfo reads the header and looks up the main code in _dictMainProcesser. Each OnMain_*
 * handler then looks up the sub code in _dictSubProcesser to reach an OnLogon_*, OnServerLst_* or
 * OnSystem_* method, which reads the body fields in wire order into Player.Instance. Outgoing
 * requests start from SucceedHallNet by NetDetailType, and several replies call NextConnect to
 * send the next step of the post-login chain held in m_CurNetType. Saved accounts live as
 * comma-separated rows in a local file that UpdateFile and AddFile rewrite, and m_IsShowSing gates
 * the sign-in and activity dialogs.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using evleren;
using UnityEngine.SceneManagement;
/// <summary>
/// All protocol state lives in instance fields of the one object that Instance hands out, so
/// handlers for different sub codes share it. For example, m_LogingMsg is built by a send method
/// and completed later by OnLogon_Success.
/// </summary>
public class LobbyResolveData {
    /// <summary>
    /// Raised by OnLogon_GetLuckyPrize only after the costs and prizes in the reply have been
    /// applied to Player.Instance, so a subscriber sees the updated totals.
    /// </summary>
    public System.Action<CMD_GR_ReturnLuckyPrize> LuckyPrizeEvent;
    /// <summary>
    /// Signature of m_PapaleFreeTimeEvent. ReCalPapaleFreeTime fires it when its countdown
    /// completes, or straight away when no countdown is needed.
    /// </summary>
    public delegate void PapaleFreeTime();
    /// <summary>
    /// Signature of m_PapaleTimeCountEvent. On each countdown tick the argument is the current
    /// Player.Instance.FreeLuckyTime.
    /// </summary>
    public delegate void PapaleFreeTime_2(int count);
    /// <summary>
    /// Reassigned from Global.Instance.LoginFile at the start of each file operation. It can be
    /// null, and every user checks for that and returns early.
    /// </summary>
    LoginNameFile m_FileScript;
    /// <summary>
    /// Rows most recently loaded from the login file. Each entry is one comma-separated string
    /// whose columns follow the MsgType order.
    /// </summary>
    private ArrayList m_TempList;
    /// <summary>
    /// Starts true in Init and becomes false only when Init finds saved rows whose first columns
    /// are all non-empty. SendLogin registers when it is true, and OnLogon_Success then saves the
    /// new account row and clears it.
    /// </summary>
    private bool IsRegist;
    /// <summary>
    /// Set by SendChangeLogin. OnLogon_Success reads it to mark the previous row inactive and to
    /// save a row for the newly entered account.
    /// </summary>
    public bool IsChangeLogin;
    /// <summary>
    /// Message built while registering or logging in by account. OnLogon_Success copies the
    /// server-assigned ID and account into it before saving it with AddFile.
    /// </summary>
    private LoginMsg m_LogingMsg;
    /// <summary>
    /// Saved row loaded by GetLoginMsg for the plain login branch of SendLogin. It is passed by ref
    /// to the login process.
    /// </summary>
    private LoginMsg loginMsg;
    /// <summary>
    /// Set to the offered version by OnSystem_Version. While it is above zero, OnLogon_Finish does
    /// not call EnterHall, so entering the hall waits for the version prompt.
    /// </summary>
    private int m_NewVersion = 0;
    /// <summary>
    /// Cleared before each login send and set only by OnLogon_Finish. EnterHall loads the hall
    /// scene only when it is true.
    /// </summary>
    private bool bLoginSucceed = false;
    /// <summary>
    /// Copied from the login reply only while it is still 0, so a 1 sticks until OnLogon_SignOP or
    /// SendChangeLogin clears it. ReceiveUpdateDateTime sets it to 1 directly. FirstEnter_Client
    /// asks for sign info only when it is above zero.
    /// </summary>
    private byte bDayFirstLogin = 0;
    private byte bShowCount = 0;
    /// <summary>
    /// Stored from the single byte in the list-finish packet and logged.
    /// </summary>
    private byte bShowBtn = 0;
    /// <summary>
    /// False until the first CalculateScore after a login, which takes the first-entry branch and
    /// then sets it. ClearResetData and SendChangeLogin put it back to false.
    /// </summary>
    private bool bLoginToHall = false;
    private string m_FileName = Define.LoginNameTXT;
    /// <summary>
    /// Bounded history of game messages. AddAllGameMsg drops the oldest entry once the count passes
    /// Define.MAX_GAME_SYSMSG_COUNT.
    /// </summary>
    private Queue<CMD_All_GameMsg> GameMsgQueue = new Queue<CMD_All_GameMsg>();
    /// <summary>
    /// Reset to 0 when the final daily-task packet arrives.
    /// </summary>
    private int m_ReTask = 0;
    /// <summary>
    /// The 500 only applies until OnLogon_AdditionScore replaces it with dwMinimum. Several methods
    /// request relief money when lUserScore + lUserBank is below it and m_LowScoreCount &gt; 0. For
    /// example, 300 + 100 = 400 &lt; 500 qualifies when a count remains.
    /// </summary>
    private int m_LowGold = 500;  //本地存储最低金钱数目
    /// <summary>
    /// Account returned with login error code 100. CheckErrorCode puts it into the change-account
    /// dialog.
    /// </summary>
    private string m_Error_Account;

    /// <summary>
    /// Filled from downloaded text by InitFirstNameList and InitSecondNameList, one entry per line.
    /// Each fill replaces the previous contents.
    /// </summary>
    public List<string> m_FirstNameList = new List<string>();
    public List<string> m_SecondNameList = new List<string>();

    private static LobbyResolveData script;
    public bool m_bNewAccounts = false;
    /// <summary>
    /// Payload handed over by OnSetYSDKInfo and passed to WXRegistExtend by SendLogin.
    /// </summary>
    public string m_strYSDKInfo = string.Empty;

    /// <summary>
    /// Raised for every exchange reply, successful or not. Subscribers must check dwReturn.
    /// </summary>
    public System.Action<CMD_GR_UserExChangeGoods> ReceiveExChangeGoods;
    /// <summary>
    /// Raised at the end of each room-list packet, after the rooms for that kind have been added to
    /// Player.Instance.
    /// </summary>
    public System.Action RequestRoomList;

    /// <summary>
    /// Arguments are the setting changed, music volume, sound volume and mute flag. UpdateGameSoune
    /// raises it only outside the hall scene.
    /// </summary>
    public System.Action<MsgType, float, float, int> Event_RoomSoundSet;

    /// <summary>
    /// Set by OnSetYSDKInfo. SendLogin clears it as it picks the WXRegistExtend registration path.
    /// </summary>
    public bool m_bLoginYSDK = false;
    /// <summary>
    /// When set, ShowSign first opens the pay screen and then clears it, so this happens once per
    /// request.
    /// </summary>
    public bool m_bEnterShop = false;

    /// <summary>
    /// Index 0 is set when sign info has arrived and index 1 when ShowSign has run; both are needed
    /// before the sign dialog shows. Index 2 allows the activity dialog once, and index 3 allows
    /// one sign request. EnterHall resets all five to false.
    /// </summary>
    private bool[] m_IsShowSing = new bool[5];
    /// <summary>
    /// Launch counter read from and written back to giftbag.txt by ShowGiftBag.
    /// </summary>
    private int _firstLogin = 0;

    /// <summary>
    /// VIP level sent by Send_VIP_LevGift when claiming the level package.
    /// </summary>
    public int m_CurVipLev;
    /// <summary>
    /// Prop chosen for purchase. SendBuyGameProp sends it, and OnLogon_BuyGameProps uses it to find
    /// the price and pick the follow-up.
    /// </summary>
    public int CurPropID;
    /// <summary>
    /// Number of 60-second ticks ReCalCardTime schedules. It is set to 0 when the last tick runs.
    /// </summary>
    private int allTime;
    /// <summary>
    /// Number of ticks ReCalPapaleFreeTime schedules for the free lucky-card countdown.
    /// </summary>
    private int freeAllTime;
    public PapaleFreeTime m_PapaleFreeTimeEvent;
    public PapaleFreeTime_2 m_PapaleTimeCountEvent;

    /// <summary>
    /// Prop catalogue appended by OnLogon_GetGameProps. OnLogon_BuyGameProps looks up the price
    /// here by wID.
    /// </summary>
    public List<DBR_GR_GameProps> GamePropList = new List<DBR_GR_GameProps>();
    /// <summary>
    /// Main command code to handler. RegisterProcesser fills it with codes 1, 2 and 3.
    /// </summary>
    private Dictionary<int, Processer> _dictMainProcesser = new Dictionary<int, Processer>();
    /// <summary>
    /// Main code to a table of sub code to handler. The OnMain_* methods index it with their own
    /// main code.
    /// </summary>
    private Dictionary<int, Dictionary<int, Processer>> _dictSubProcesser = new Dictionary<int, Dictionary<int, Processer>>();
    /// <summary>
    /// Handlers are registered at construction, so dispatch works from the first packet the
    /// singleton resolves.
    /// </summary>
    public LobbyResolveData() {
        RegisterProcesser();
    }
    /// <summary>
    /// Created on first access, and the same object is returned after that. All handlers share one
    /// instance's state.
    /// </summary>
    public static LobbyResolveData Instance {
        get {
            if (script == null) {
                script = new LobbyResolveData();
            }
            return script;
        }
    }
    /// <summary>
    /// Resetting this sends the next CalculateScore back through the first-entry branch, which
    /// re-arms the sign request and activity dialog.
    /// </summary>
    public void ClearResetData() {
        bLoginToHall = false;
    }
    /// <summary>
    /// 主协议字段列表
    /// </summary>
    private void RegisterProcesser() {
        //### 主协议字段列表
        // 初始化主协议:1.应用登录,2.服务器列表,3.系统配置
        _dictMainProcesser.Clear();
        // Dictionary.Add throws ArgumentException on a repeated key. The Clear calls above let
        // this method rerun without that.
        _dictMainProcesser.Add(1, OnMain_Logon);
        _dictMainProcesser.Add(2, OnMain_ServerList);
        _dictMainProcesser.Add(3, OnMain_System);

        // An empty sub table is created for every main key before any sub handler is added, so the
        // _dictSubProcesser[1], [2] and [3] lookups below find their tables.
        _dictSubProcesser.Clear();
        var subIter = _dictMainProcesser.GetEnumerator();
        while (subIter.MoveNext()) {
            _dictSubProcesser.Add(subIter.Current.Key, new Dictionary<int, Processer>());
        }

        //模块1 MDM_LOGON 大厅登陆命令 主协议
        //子协议列表
        // 101=SUB_GP_LOGON_ERROR:登录失败
        _dictSubProcesser[1].Add(101, OnLogon_Error);
        // 100=SUB_GP_LOGON_SUCCESS:登陆成功
        _dictSubProcesser[1].Add(100, OnLogon_Success);
        // 103=SUB_GPR_ADXTION_SCORE:附加金币
        _dictSubProcesser[1].Add(103, OnLogon_AdditionScore);
        // 102=SUB_GPR_LOGON_FINISH:登陆完成
        _dictSubProcesser[1].Add(102, OnLogon_Finish);
        // 104=MDM_GP_PHONECONTROL:控制显示
        _dictSubProcesser[1].Add(104, OnLogon_PhoneControl);
        // 105=MDM_GP_PHONEVERSION:手机版本
        _dictSubProcesser[1].Add(105, OnLogon_PhoneVersion);
        // 501=SUB_GPR_UPDATE_USERINFO_RESULT:用户信息
        _dictSubProcesser[1].Add(501, OnLogon_UpdateUserInfo);
        // 502=SUB_GPR_UPDATE_LOGONPASS_RESULT:修改密码
        _dictSubProcesser[1].Add(502, OnLogon_UpdateLogonPass);
        // 503=SUB_GPR_UPDATE_BANKPASS_RESULT:银行密码
        _dictSubProcesser[1].Add(503, OnLogon_UpdateBankPass);
        // 504=SUB_GPR_BANK_OPERATE_RESULT:银行操作
        _dictSubProcesser[1].Add(504, OnLogon_UserBankOP);
        // 505=SUB_GPR_UPDATE_USERNAME_RESULT:账号绑定
        _dictSubProcesser[1].Add(505, OnLogon_UpdateUserName);
        // 11=SUB_GR_RETUTN_USER_MONEY
        _dictSubProcesser[1].Add(11, OnLogon_RegetUserMoney);
        // 506=SUB_GPR_USERSIGN_INFO_RESULT:签到信息
        _dictSubProcesser[1].Add(506, OnLogon_SignInfo);
        // 507=SUB_GPR_USERSIGN_OP_RESULT:签到结果
        _dictSubProcesser[1].Add(507, OnLogon_SignOP);
        // 508=SUB_GPR_FREESCORE_INFO_RESULT:救助金信息
        _dictSubProcesser[1].Add(508, OnLogon_FreeScoreInfo);
        // 509=SUB_GPR_USER_FREESCORE_OP_RESULT:救助金结果
        _dictSubProcesser[1].Add(509, OnLogon_FreeScoreOP);
        // 510=SUB_GPR_DAILY_TASK_INFO:每日任务信息
        _dictSubProcesser[1].Add(510, OnLogon_DailyTaskInfo);
        // 511=SUB_GPR_DAILY_TASK_INFO_FINISH:每日任务信息查询完成
        _dictSubProcesser[1].Add(511, OnLogon_DailyTaskInfoFinish);
        // 512=SUB_GPR_DAILY_TASK_OP_RESULT:每日任务结果
        _dictSubProcesser[1].Add(512, OnLogon_DailyTaskOP);
        // 513=SUB_GPR_USERMSG_INFO:个人信息
        _dictSubProcesser[1].Add(513, OnLogon_ReturnUserMsgInfo);
        // 514=SUB_GPR_USERMSG_INFO_FINISH:个人信息完毕
        _dictSubProcesser[1].Add(514, OnLogon_UserMsgInfoFinish);
        // 13=SUB_GR_RETURN_BUY_SCORE:金币购买
        _dictSubProcesser[1].Add(13, OnLogon_BuyScore);
        // 14=SUB_GR_RETURN_EXCHANGE:兑换商品
        _dictSubProcesser[1].Add(14, OnLogon_ExchangeGoods);
        // 16=SUB_GR_RETURN_USER_LUCKY_INFO:Vip金币领取
        _dictSubProcesser[1].Add(16, OnLogon_VIPGetScore);
        // 17=SUB_GR_RETURN_GETVIPPACKAGE:Vip特权领取
        _dictSubProcesser[1].Add(17, OnLogon_VIPGetPackage);
        // 18=SUB_GR_SEND_GAMEPROPS:游戏道具查询
        _dictSubProcesser[1].Add(18, OnLogon_GetGameProps);
        // 19=SUB_GR_RETURN_BUYGAMEPROP:购买道具结果
        _dictSubProcesser[1].Add(19, OnLogon_BuyGameProps);
        // 516=SUB_GR_RETURN_EXCHANGERECORD:兑换记录
        _dictSubProcesser[1].Add(516, OnLogon_ExchangeRecords);
        // 517=SUB_GR_RETURN_EXCHANGERECORD_FINISH:兑换记录查询完成
        _dictSubProcesser[1].Add(517, OnLogon_ExchangeRecordsFinish);
        // 518=SUB_GR_RETURN_USER_LuckyPrize:转盘抽奖
        _dictSubProcesser[1].Add(518, OnLogon_GetLuckyPrize);
        // 519=SUB_GR_RETURN_GETHORNCOUNT:喇叭剩余个数
        _dictSubProcesser[1].Add(519, OnLogon_UserHornCount);
        // 521=SUB_GR_ERROR_UPADDAY:推广错误
        _dictSubProcesser[1].Add(521, OnLogon_RecommondError);
        // 600=SUB_GR_RETURN_ADDITION_INFO:附加信息
        _dictSubProcesser[1].Add(600, OnLogon_AdditionInfo);

        // 602=SUB_GR_RETURN_ROOMCODE_INFO:个人房间查询结果
        _dictSubProcesser[1].Add(602, OnLogon_SearchRoomCode);
        // 603=SUB_GR_RETURN_FRIENDROOM_RECORD_BEGIN:获取录像列表开始
        _dictSubProcesser[1].Add(603, OnLogon_FriendRoomRecordBegin);
        // 604=SUB_GR_RETURN_FRIENDROOM_RECORD_END:获取录像列表结束
        _dictSubProcesser[1].Add(604, OnLogon_FriendRoomRecordEnd);
        // 605=SUB_GR_RETURN_FRIENDROOM_DETAIL_BEGIN:获取录像详情开始
        _dictSubProcesser[1].Add(605, OnLogon_FriendRoomRecordDetailBegin);
        // 606=SUB_GR_RETURN_FRIENDROOM_DETAIL_END:获取录像详情结束
        _dictSubProcesser[1].Add(606, OnLogon_FriendRoomRecordDetailEnd);
        // 607=SUB_GR_RETURN_FRIENDROOM_CREATEDRECORD_BEGIN:获取创建的房间列表开始
        _dictSubProcesser[1].Add(607, OnLogon_FriendRoomCreatedRecordBegin);
        // 608=SUB_GR_RETURN_FRIENDROOM_CREATEDRECORD_END:获取创建的房间列表结束
        _dictSubProcesser[1].Add(608, OnLogon_FriendRoomCreatedRecordEnd);
        // 609=SUB_GR_RETURN_FRIENDROOM_JOINEDRECORD_BEGIN:获取加入的房间列表开始
        _dictSubProcesser[1].Add(609, OnLogon_FriendRoomJoinedRecordBegin);
        // 610=SUB_GR_RETURN_FRIENDROOM_JOINEDRECORD_END:获取加入的房间列表结束
        _dictSubProcesser[1].Add(610, OnLogon_FriendRoomJoinedRecordEnd);
        // 611=SUB_GR_USER_SHARE_PERSONALROOM:好友房间分享返回
        _dictSubProcesser[1].Add(611, OnLogon_UserSharePersonal);


        //模块2 MDM_GP_SERVER_LIST 服务器列表 主协议
        // 100: SUB_GP_LIST_TYPE:类型列表
        // 101: SUB_GP_LIST_KIND:种类列表
        // 102: SUB_GP_LIST_STATION:站点列表
        // 103: SUB_GP_LIST_SERVER:房间列表
        // 104: SUB_GP_LIST_FINISH:发送完成
        // 105: SUB_GP_LIST_CONFIG:列表配置
        // 106: SUB_GP_LIST_PROCESS:软件列表
        // 107: SUB_GP_LIST_COUNT:列表统计
        _dictSubProcesser[2].Add(100, OnServerLst_LstType);
        // Several of these sub handlers have empty bodies. The packets are still accepted but
        // nothing is read from them.
        _dictSubProcesser[2].Add(101, OnServerLst_LstKind);
        _dictSubProcesser[2].Add(102, OnServerLst_LstStation);
        _dictSubProcesser[2].Add(103, OnServerLst_LstServer);
        _dictSubProcesser[2].Add(104, OnServerLst_LstFinish);
        _dictSubProcesser[2].Add(105, OnServerLst_LstConfig);
        _dictSubProcesser[2].Add(106, OnServerLst_LstProcess);
        _dictSubProcesser[2].Add(107, OnServerLst_LstCount);

        //模块3 MDM_GP_SYSTEM 系统命令 主协议
        // 100: SUB_GP_VERSION: 版本消息
        _dictSubProcesser[3].Add(100, OnSystem_Version);

    }
    #region Receive
    /// <summary>
    /// A null buffer is ignored. For any other buffer the header gives the main and sub codes, and
    /// the handler found for them reads the rest of buf.
    /// </summary>
    public void ResolveDataInfo(byte[] buffer) {
        if (buffer == null) {
            return;
        }
        ByteBuffer buf = new ByteBuffer(buffer);
        CMD_Head cmdhead = RoomResolveData.Instance.ReadHead(buf);
        // 主命令码  子命令码
        int mainID = cmdhead.CommandInfo.wMainCmdID;
        int subID = cmdhead.CommandInfo.wSubCmdID;
        // wDataSize includes the header, so subtracting Define.HeadCmdSize leaves the body length.
        // Record-list handlers divide this by their record size to get a record count.
        int bufferSize = cmdhead.CmdInfo.wDataSize - Define.HeadCmdSize;
        // Runs before every dispatch, including packets with no matching handler.
        GlobalLobby.InitData();

        //查找主协议
        if (_dictMainProcesser.ContainsKey(mainID)) {
            Debug.Log("<color=#88ccaaFF>Lobby ResolveData : " + mainID + ":" + subID + "</color>");
            //找到主协议处理函数
            _dictMainProcesser[mainID](subID, ref buf, ref cmdhead, buffer, bufferSize);
        } else {
            // An unknown main code is only logged. Unknown sub codes under a known main code are
            // dropped without a log in the OnMain_* handlers.
            DRAVOLIN.Debug.LogWarning("<color=orange>[Warning]</color>---找不到MainId:" + mainID + "的处理函数");
        }
    }
    /// <summary>
    /// Continue choice of the optional-update prompt. It enters the hall unless the active scene is
    /// named "Lobby".
    /// </summary>
    private void onGoonGame() {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Lobby") {
            return;
        }
        EnterHall();
    }

    /// <summary>
    /// Marks index 1 of m_IsShowSing and tries to show the sign dialog. The dialog appears only
    /// after sign info has also arrived, whichever of the two comes first.
    /// </summary>
    public void ShowSign() {
        if (m_bEnterShop) {
            Global.Instance.m_UI_Hall.m_Main.ClickPay(null);
            m_bEnterShop = false;
        }
        m_IsShowSing[1] = true;
        ShowSignTwo();
    }
    /// <summary>
    /// Both flags must be set, so the call that comes second shows the dialog. With m_bSigned equal
    /// to 0 it shows the gift bag and sign dialog; otherwise it goes on to the activity dialog.
    /// </summary>
    private void ShowSignTwo() {
        if (m_IsShowSing[0] == false) return;
        if (m_IsShowSing[1] == false) return;
        if (Player.Instance.m_bSigned == 0) {
            ShowGiftBag();
            Global.Instance.Dialog.Show(DialogType.Sign, 0);
            return;
        } else {
            ShowActive();
        }
    }
    /// <summary>
    /// Returns early when the SDK auto-enters a page. Without the index 2 flag it only hides the
    /// hall mask. Otherwise it shows the Active dialog when Define.m_bShow is set, with HideMask as
    /// its close action, and clears the flag so it appears at most once per hall entry.
    /// </summary>
    public void ShowActive() {
        if (SingletonMonoBehaviour<SDKManager>.Instance._wm.AutoEnterPage()) {
            return;
        }
        if (m_IsShowSing[2] == false) {
            if (Global.Instance.m_UI_Hall != null) {
                Global.Instance.m_UI_Hall.m_Main.HideMask();
            }
            return;
        }
        if (Global.Instance.m_UI_Hall != null) {
            Global.Instance.Dialog.ActiveEvent = Global.Instance.m_UI_Hall.m_Main.HideMask;
        }
        if (Define.m_bShow) {
            Global.Instance.Dialog.Show(DialogType.Active, 0);
        } else {
            if (Global.Instance.m_UI_Hall != null) {
                Global.Instance.m_UI_Hall.m_Main.HideMask();
            }
        }
        m_IsShowSing[2] = false;
    }
    /// <summary>
    /// Keeps a launch count in giftbag.txt and shows the gift bag dialog only when the count
    /// becomes 1. The optional action receives 0.1f when the dialog was shown and 0 otherwise.
    /// </summary>
    private void ShowGiftBag(Action<float> action = null) {
        // Only when this comparison holds is the counter read and the dialog considered. Otherwise
        // the action is called with 0 straight away.
        if (Define.UmengAppkey == "UMENG_APP_KEY") {
            string path = Application.persistentDataPath + "/giftbag.txt";
            Global.Instance.ReadFileManager.DownLoadRes(string.Empty, null, () => {
                ArrayList records = null;
                records = Global.Instance.LoginFile.LoadFile(Application.persistentDataPath, "giftbag.txt");
                if (records != null) {
                    string str = null;
                    foreach (string s in records) {
                        str += s;
                    }
                    // Rows in the file are joined into one string before parsing, since str starts
                    // null and null + s yields s. A file holding "3" gives 3.
                    _firstLogin = InitSetData(null, str);
                } else {
                    // With no file, the current in-memory counter is parsed back. It starts at 0,
                    // so the first run goes on to show the dialog.
                    _firstLogin = InitSetData(null, _firstLogin.ToString());
                }
                // The counter is incremented before saving. Starting from 0 it saves and compares
                // 1 and shows the dialog; a stored 1 becomes 2 and skips it.
                SaveGiftFile(++_firstLogin);
                if (_firstLogin > 1) {
                    if (action != null) {
                        action(0);
                    }
                    return;
                }
                Global.Instance.Dialog.Show(DialogType.GiftBag, 0);
                if (action != null) {
                    action(0.1f);
                }
            });
        }else if(action!=null){
             action(0);
        }
    }
    /// <summary>
    /// Text from www is used when given, otherwise str. int.Parse throws FormatException on text
    /// that is not a whole number, and none of its callers catch it.
    /// </summary>
    public int InitSetData(WWW www, string str= null) {
        string text = null;
        if (www != null) {
            text = www.text;
        } else if (str != null) {
            text = str;
        }
        return int.Parse(text);
    }
    /// <summary>
    /// The parameter hides the field of the same name, so the wrap below changes only what is
    /// written, not the _firstLogin field.
    /// </summary>
    public void SaveGiftFile(int _firstLogin) {
        // Values above 1000 are written as 1. For example, 1001 is saved as "1", and the next
        // launch reads 1 and increments it to 2.
        _firstLogin = _firstLogin > 1000 ? 1 : _firstLogin;
        var path = Application.persistentDataPath + "/giftbag.txt";
        // The old file is deleted first so the new file holds only this count.
        File.Delete(path);
        Global.Instance.LoginFile.CreateFile(Application.persistentDataPath, "giftbag.txt", _firstLogin.ToString());
    }
    /// <summary>
    /// One-shot request: index 3 is set by the first-entry path of CalculateScore and cleared here.
    /// Setting m_CurNetType to Sign_Info makes the sign-info reply go on through NextConnect to the
    /// room list.
    /// </summary>
    private void RequestSign() {
        if (m_IsShowSing[3] == false) {
            return;
        }
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.Sign_Info);
        m_CurNetType = NetDetailType.Sign_Info;
        RoomResolveData.Instance.RecordMsg("服务器首次登陆请求签到信息");
        m_IsShowSing[3] = false;
    }
    public void Check() {
    }
    /// <summary>
    /// Reloads the saved-account state and downloads the name lists. It then registers when no
    /// usable row exists or an SDK payload is pending, and otherwise logs in with the saved row.
    /// </summary>
    public void SendLogin() {
        Init();
        if (Global.Instance.ReadFileManager != null) {
            // The downloads finish asynchronously. Their callbacks replace m_FirstNameList and
            // m_SecondNameList whenever they complete, separately from the login below.
            Global.Instance.ReadFileManager.DownLoadRes(LobbyCmd.ServerPath_FirstNameList, InitFirstNameList);
            Global.Instance.ReadFileManager.DownLoadRes(LobbyCmd.ServerPath_SecondNameList, InitSecondNameList);
        }

        // The register branch marks the account as new and sets up the login process before
        // registering through one of two calls.
        if (IsRegist || m_bLoginYSDK) {
            DRAVOLIN.Debug.Log("SendLogin: 需要注册");
            Global.Instance.NetworkManager.InitCreateLoginProcess(LoginChannel.WeChat);
            m_bNewAccounts = true;
            if (m_bLoginYSDK) {
                m_bLoginYSDK = false;
                Global.Instance.NetworkManager.loginProcess.WXRegistExtend(ref m_LogingMsg, m_strYSDKInfo);
            } else {
                Global.Instance.NetworkManager.loginProcess.Regist(ref m_LogingMsg);
            }
        } else {
            DRAVOLIN.Debug.Log("SendLogic 不需要注册");
            // When there is no saved row the method returns without sending anything.
            loginMsg = GetLoginMsg();
            if (loginMsg == null) {
                return;
            }
            UpdateLoginValues(loginMsg);
            // Cleared before the login call so that only the OnLogon_Finish of this attempt can
            // allow EnterHall.
            bLoginSucceed = false;
            Global.Instance.NetworkManager.loginProcess.Login(ref loginMsg);
        }
    }
    /// <summary>
    /// Stores the SDK payload and forces the register path. When SendLogin next runs, it takes the
    /// WXRegistExtend branch.
    /// </summary>
    public void OnSetYSDKInfo(string result) {
        m_strYSDKInfo = result;
        m_bLoginYSDK = true;
        IsRegist = true;
        Global.Instance.NetworkManager.Login(NetDetailType.Login);
    }
    //用账号登录
    public void SendLocalLogin() {
        // Builds an account-login packet from the loading view's account and hashed password. It
        // also fills m_LogingMsg, which OnLogon_Success saves if IsRegist is still true.
        Init();
        bLoginSucceed = false;
        CMD_GP_LogonInfoByAccounts accounts = new CMD_GP_LogonInfoByAccounts();
        accounts.dwPlazaVersion = 1572875;
        string account = LoadingView.Account;
        // The password is hashed first, and the hash is what gets fitted to the 33-wide password
        // field.
        string password = GlobalLobby.HashString(LoadingView.Passwod);
        // Account and password widths are 32 and 33. The HD and Mac fields below reuse the account
        // at width 255.
        accounts.szAccounts = RoomResolveData.Instance.Get4scalPassword(account, 32);
        accounts.szPassWord = RoomResolveData.Instance.Get4scalPassword(password, 33);
        m_LogingMsg = new LoginMsg();
        m_LogingMsg.Account = accounts.szAccounts;
        m_LogingMsg.PassWord = accounts.szPassWord;
        m_LogingMsg.PlazaVersion = 1572875;
        m_LogingMsg.bActive = 1;
        m_LogingMsg.nLoginChannel = 0;
        UpdateLoginValues(loginMsg);
        accounts.szHD = RoomResolveData.Instance.Get4scalPassword(m_LogingMsg.Account, 255);
        accounts.szMac = RoomResolveData.Instance.Get4scalPassword(m_LogingMsg.Account, 255);
        // Receives main code 1 and sub code 9 for this logon packet.
        accounts.Init(1, 9);
    }
    //用账号切换登录
    public void SendChangeLogin() {
        // Resets the per-login flags so that the reply is treated as a fresh login by a different
        // account. IsChangeLogin makes OnLogon_Success rewrite the saved rows.
        bLoginSucceed = false;
        bDayFirstLogin = 0;
        bLoginToHall = false;
        IsChangeLogin = true;
        m_bNewAccounts = false;
        String account = Global.Instance.Dialog.GetChangeAccount_Account();
        String password = GlobalLobby.HashString(Global.Instance.Dialog.GetChangeAccount_Pass());
        // Unlike SendLocalLogin, the plaza version here comes from Player.Instance. The password
        // is hashed before being fitted to width 33.
        CMD_GP_LogonInfoByAccounts accounts = new CMD_GP_LogonInfoByAccounts() {
            dwPlazaVersion = Player.Instance.m_PlazaVersion,
            szAccounts = RoomResolveData.Instance.Get4scalPassword(account, 32),
            szPassWord = RoomResolveData.Instance.Get4scalPassword(password, 33),
            szHD = RoomResolveData.Instance.Get4scalPassword(account, 255),
            szMac = RoomResolveData.Instance.Get4scalPassword(account, 255)
        };
        accounts.Init(1, 9);
    }
    /// <summary>
    /// Sets IsRegist from the login file. It stays true when LoginFile is missing, the file is
    /// empty, or any row has an empty first column; otherwise it becomes false.
    /// </summary>
    public void Init() {
        IsRegist = true;
        m_FileScript = null;
        if (Global.Instance && Global.Instance.LoginFile) {
            m_FileScript = Global.Instance.LoginFile;
        }
        if (m_FileScript == null)
            return;
        m_TempList = m_FileScript.LoadFile(Application.persistentDataPath, m_FileName);
        if (m_TempList == null || m_TempList.Count == 0) {
            return;
        }
        foreach (string str in m_TempList) {
            string[] values = str.Split(',');
            // A row with an empty first column deletes the whole file and leaves IsRegist true, so
            // the next SendLogin registers a new account.
            if (values.Length > 0 && string.IsNullOrEmpty(values[0])) {
                m_FileScript.DeleteFile(Application.persistentDataPath, m_FileName);
                return;
            }
        }
        IsRegist = false;
    }
    public string GetMechineID() {
        return "0";
    }
    /// <summary>
    /// Concatenates month, day, hour, minute and second without zero padding, then a random number
    /// from 0 to 123455. For example, 3 Mar 09:05:02 with random 42 gives "3395242".
    /// </summary>
    public string GetCurTime() {
        int random = UnityEngine.Random.Range(0, 123456);
        string str = string.Empty;
        str += System.DateTime.Now.Month.ToString();
        str += System.DateTime.Now.Day.ToString();
        str += System.DateTime.Now.Hour.ToString();
        str += System.DateTime.Now.Minute.ToString();
        str += System.DateTime.Now.Second.ToString();
        str += random;
        return str;
    }
    /// <summary>
    /// Loads the file and returns the row chosen by FindLoginMsgByActive, or null when LoginFile is
    /// missing or no row has two columns.
    /// </summary>
    public LoginMsg GetLoginMsg() {
        m_FileScript = Global.Instance.LoginFile;
        if (m_FileScript == null)
            return null;
        m_TempList = m_FileScript.LoadFile(Application.persistentDataPath, m_FileName);
        return FindLoginMsgByActive(m_TempList);
    }
    /// <summary>
    /// Copies a saved row into Player.Instance and resets the login process for the row's channel
    /// and the audio. A null message changes nothing.
    /// </summary>
    public void UpdateLoginValues(LoginMsg loginMsg) {
        if (loginMsg == null) {
            return;
        }
        Player.Instance.szAccounts = loginMsg.Account;
        Player.Instance.m_SignIndex = loginMsg.SignIndex;
        // Sign index is kept within 0 to 4; for example, 12 becomes 2.
        if (Player.Instance.m_SignIndex >= 5) {
            Player.Instance.m_SignIndex %= 5;
        }
        Player.Instance.m_bSigned = loginMsg.bSigned;

        Player.Instance.m_Music = loginMsg.Music;
        Player.Instance.m_Sound = loginMsg.Sound;
        Player.Instance.m_bMute = loginMsg.bMute;
        Player.Instance.m_blVibration = loginMsg.blVibration;

        Player.Instance.dwUserID = loginMsg.ID;
        // nLoginChannel is cast straight to LoginChannel; 0 is the value SendLocalLogin stores.
        Global.Instance.NetworkManager.InitCreateLoginProcess((LoginChannel)loginMsg.nLoginChannel);
        Global.Instance.SoundManager.UpdateResetAudioParam();
    }
    /// <summary>
    /// Changes one column of the saved row chosen by FindLoginMsgByActive and mirrors it into
    /// Player.Instance, and for audio settings into the sound manager. It then rewrites the row.
    /// With no saved row it does nothing.
    /// </summary>
    public void UpdateFile(MsgType type, String s) {
        m_FileScript = Global.Instance.LoginFile;
        if (m_FileScript == null)
            return;
        m_TempList = m_FileScript.LoadFile(Application.persistentDataPath, m_FileName);
        LoginMsg msg = FindLoginMsgByActive(m_TempList);
        if (msg == null)
            return;
        // The int.Parse, byte.Parse and float.Parse calls throw on malformed s, and UpdateFile
        // does not catch them.
        switch (type) {
            case MsgType.ID:
                msg.ID = int.Parse(s);
                Player.Instance.dwUserID = msg.ID;
                break;
            case MsgType.Active:
                msg.bActive = byte.Parse(s);
                break;
            case MsgType.Account:
                msg.Account = s;
                Player.Instance.szAccounts = msg.Account;
                break;
            case MsgType.PassWord:
                msg.PassWord = s;
                break;
            case MsgType.PlazaVersion:
                msg.PlazaVersion = int.Parse(s);
                break;
            case MsgType.SignIndex:
                msg.SignIndex = int.Parse(s);
                Player.Instance.m_SignIndex = msg.SignIndex;
                if (Player.Instance.m_SignIndex >= 5)
                    Player.Instance.m_SignIndex %= 5;
                break;
            case MsgType.Sign:
                msg.bSigned = int.Parse(s);
                Player.Instance.m_bSigned = msg.bSigned;
                break;
            case MsgType.Music:
                msg.Music = float.Parse(s);
                Player.Instance.m_Music = msg.Music;
                // The second argument picks the channel: false for the music volume and true for
                // the sound volume.
                Global.Instance.SoundManager.SetVolumeSound(msg.Music, false);
                UpdateGameSoune(type, msg.Music);
                break;
            case MsgType.Sound:
                msg.Sound = float.Parse(s);
                Player.Instance.m_Sound = msg.Sound;
                Global.Instance.SoundManager.SetVolumeSound(msg.Sound, true);
                UpdateGameSoune(type, 0.5f, msg.Sound);
                break;
            case MsgType.Mute:
                msg.bMute = byte.Parse(s);
                Player.Instance.m_bMute = msg.bMute;
                if (msg.bMute == 1) {
                    Global.Instance.SoundManager.Mute(true);
                } else {
                    Global.Instance.SoundManager.Mute(false);
                }
                // Room scenes get the mute byte as the last argument, with 0.5 sent for both
                // volumes.
                UpdateGameSoune(type, 0.5f, 0.5f, msg.bMute);
                break;
            case MsgType.Vibration:
                msg.blVibration = byte.Parse(s);
                Player.Instance.m_blVibration = msg.blVibration;
                break;
            case MsgType.LoginChannel:
                msg.nLoginChannel = int.Parse(s);
                break;
            default:
                break;
        }
        // Saved rows are rewritten even for unlisted types, in which case the row is written back
        // unchanged.
        AddFile(msg);
    }
    /// <summary>
    /// Replaces the row for msg.ID. The file is deleted, every row with a different first column is
    /// written back one CreateFile call at a time, and then the new row is added at the end.
    /// </summary>
    private void AddFile(LoginMsg msg) {
        if (msg == null)
            return;
        m_FileScript = Global.Instance.LoginFile;
        if (m_FileScript == null)
            return;
        m_TempList = m_FileScript.LoadFile(Application.persistentDataPath, m_FileName);
        if (m_TempList == null || m_TempList.Count == 0) {
        } else {
            m_FileScript.DeleteFile(Application.persistentDataPath, m_FileName);
            foreach (string s in m_TempList) {
                string[] values = s.Split(',');
                // int.Parse throws on a row whose first column is not a number, and AddFile does
                // not catch this.
                if (int.Parse(values[0]) != msg.ID) {
                    m_FileScript.CreateFile(Application.persistentDataPath, m_FileName, s);
                }
            }
        }
        // Twelve columns in MsgType order, from ID at index 0 to nLoginChannel at index 11,
        // matching the indices FindLoginMsgByActive reads.
        string str = msg.ID + "," + msg.bActive + "," + msg.Account + "," + msg.PassWord +
            "," + msg.PlazaVersion + "," + msg.SignIndex + "," + msg.bSigned + "," + msg.Music +
            "," + msg.Sound + "," + msg.bMute + "," + msg.blVibration +
            "," + msg.nLoginChannel;
        m_FileScript.CreateFile(Application.persistentDataPath, m_FileName, str);
    }
    /// <summary>
    /// Parses every row with at least two columns and returns the one built from the last such row.
    /// The active column is read but not used to choose. Columns missing from a short row keep the
    /// LoginMsg defaults.
    /// </summary>
    private LoginMsg FindLoginMsgByActive(ArrayList m_TempList) {
        if (m_TempList == null || m_TempList.Count == 0) {
            return null;
        }
        LoginMsg loginMsg = null;
        try {
            foreach (string s in m_TempList) {
                string[] values = s.Split(',');
                int leng = values.Length;
                // Rows with fewer than two columns are skipped, so a row "5" alone gives no
                // message.
                if (leng > 1) {
                    loginMsg = new LoginMsg();
                    loginMsg.ID = int.Parse(values[0]);
                    loginMsg.bActive = byte.Parse(values[1]);
                } else {
                    continue;
                }
                if (leng > 2) {
                    loginMsg.Account = values[2];
                }
                if (leng > 3) {
                    loginMsg.PassWord = values[3];
                }
                if (leng > 4) {
                    loginMsg.PlazaVersion = int.Parse(values[4]);
                }
                if (leng > 5) {
                    loginMsg.SignIndex = int.Parse(values[5]);
                }
                if (leng > 6) {
                    loginMsg.bSigned = int.Parse(values[6]);
                }
                if (leng > 7) {
                    loginMsg.Music = float.Parse(values[7]);
                }
                if (leng > 8) {
                    loginMsg.Sound = float.Parse(values[8]);
                }
                if (leng > 9) {
                    loginMsg.bMute = byte.Parse(values[9]);
                }
                if (leng > 10) {
                    loginMsg.blVibration = byte.Parse(values[10]);
                }
                if (leng > 11) {
                    loginMsg.nLoginChannel = int.Parse(values[11]);
                }
            }
        } catch (Exception ex) {
            // A parse error stops the loop. The message built so far, possibly partly filled, is
            // still returned.
            DRAVOLIN.Debug.LogError("<color=red>[Error]</color>---FindLoginMsgByActive " + ex.Message);
        }
        return loginMsg;
    }
    //根据ID获取信息
    private LoginMsg FindLoginMsgByID(int userID) {
        // Returns null in every case after logging a warning.
        DRAVOLIN.Debug.LogWarning("<color=orange>[Warning]</color>---要使用这个的话，字段的分析要改成上面那个");
        return null;
    }
    #endregion

    #region ReceiveServer
    /// <summary>
    /// Clears all five dialog gates, then loads the hall scene only when OnLogon_Finish has marked
    /// this login successful.
    /// </summary>
    public void EnterHall() {
        Core.Loger.Show("EnterHall login succed: " + bLoginSucceed);
        DRAVOLIN.Debug.Log("EnterHall login succed: " + bLoginSucceed);
        for (int i = 0; i < m_IsShowSing.Length; i++) {
            m_IsShowSing[i] = false;
        }
        if (bLoginSucceed == true) {
            RoomResolveData.Instance.RecordMsg("开始加载大厅场景!");
            Global.Instance.SceneManager.ToHallScene();
        }
    }
    public void SetForceExit(bool v) {
    }
    /// <summary>
    /// 12 bytes is the 8-byte header plus one int, the same header size Send_AllRoom counts. The
    /// body is the player's scene ID under main 1, sub 6.
    /// </summary>
    private void SendGameRoom() {
        var msgLeng = 12;
        var buf = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, 1, 6);
        buf.WriteInt(Player.Instance.m_SceneID);

        byte[] stream = buf.ToBytes();
        Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
    }


    /// <summary>
    /// Header plus the user ID under sub 16. The reply is handled by OnLogon_VIPGetScore,
    /// registered under the same code.
    /// </summary>
    private void Send_VIP_DaySign() {
        var msgLeng = 12;
        var buf = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, 1, 16);
        buf.WriteInt(Player.Instance.dwUserID);

        byte[] stream = buf.ToBytes();
        Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
    }
    /// <summary>
    /// 52 = 8 header + 4 user ID + 36 for the password string + 4 VIP level. The reply arrives on
    /// sub 17 at OnLogon_VIPGetPackage.
    /// </summary>
    private void Send_VIP_LevGift() {
        //QueryVipPackage
        var msgLeng = 52;
        var buf = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, 1, 17);
        buf.WriteInt(Player.Instance.dwUserID);
        string encode = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 36);
        buf.WriteString(encode);
        buf.WriteInt(m_CurVipLev);

        byte[] stream = buf.ToBytes();
        Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
    }
    /// <summary>
    /// SucceedHallNet passes 0. The reply on sub 18 is appended to GamePropList and moves the login
    /// chain on.
    /// </summary>
    private void SendGetGameProp(int propID = 0) {
        //GetGameProp
        var msgLeng = 12;
        var buf = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, 1, 18);
        buf.WriteInt(propID);
        byte[] stream = buf.ToBytes();
        Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
    }
    /// <summary>
    /// Same 52-byte layout as the VIP package request, but the last int is CurPropID. The reply on
    /// sub 19 is handled by OnLogon_BuyGameProps.
    /// </summary>
    private void SendBuyGameProp() {
        //BuyGameProp
        var msgLeng = 52;
        var buf = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, 1, 19);
        buf.WriteInt(Player.Instance.dwUserID);
        string encode = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 36);
        buf.WriteString(encode);
        buf.WriteInt(CurPropID);

        byte[] stream = buf.ToBytes();
        Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
    }
    /// <summary>
    /// 48 = 8 header + 4 user ID + 36 for the password. A failure while building or sending is
    /// logged and shown in a dialog instead of being thrown.
    /// </summary>
    private void Send_NameAndPass(short mainId, short subId) {
        try {
            var msgLeng = 48;
            var buf = new ByteBuffer();
            RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, mainId, subId);
            string encode = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 36);
            buf.WriteInt(Player.Instance.dwUserID);
            buf.WriteString(encode);

            byte[] stream = buf.ToBytes();
            Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
        } catch (Exception e) {
            DRAVOLIN.Debug.Log(e.Message);
            Global.Instance.Dialog.ShowOne(e.Message);
        }
    }
    /// <summary>
    /// 16 = header + user ID + Define.m_SceneID_DA, with the main and sub codes supplied by the
    /// caller.
    /// </summary>
    private void Query_UserTask(short mainId, short subId) {
        try {
            var msgLeng = 16;
            var buf = new ByteBuffer();
            RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, mainId, subId);
            buf.WriteInt(Player.Instance.dwUserID);
            buf.WriteInt(Define.m_SceneID_DA);

            byte[] stream = buf.ToBytes();
            Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
        } catch (Exception e) {
            DRAVOLIN.Debug.Log(e.Message);
            Global.Instance.Dialog.ShowOne(e.Message);
        }
    }
    /// <summary>
    /// 12-byte request carrying only the user ID under the given codes. Errors are shown in a
    /// dialog like Send_NameAndPass.
    /// </summary>
    private void Send_UserID(short mainId, short subId) {
        try {
            var msgLeng = 12;
            var buf = new ByteBuffer();
            RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, mainId, subId);
            buf.WriteInt(Player.Instance.dwUserID);

            byte[] stream = buf.ToBytes();
            Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
        } catch (Exception e) {
            DRAVOLIN.Debug.Log(e.Message);
            Global.Instance.Dialog.ShowOne(e.Message);
        }
    }
    /// <summary>
    /// Sub 11 reply is handled by OnLogon_RegetUserMoney.
    /// </summary>
    private void Send_UserMoney() {
        Send_NameAndPass(1,
            11
            );
    }
    /// <summary>
    /// Sub 508 reply arrives at OnLogon_FreeScoreInfo.
    /// </summary>
    private void Send_FreeScoreInfo() {
        Send_UserID(1,
            508     //查询低保次数
            );
    }
    /// <summary>
    /// Sub 509 reply arrives at OnLogon_FreeScoreOP.
    /// </summary>
    private void Send_FreeScoreResult() {
        Send_NameAndPass(1,
            509
            );
    }
    /// <summary>
    /// Sub 506 reply arrives at OnLogon_SignInfo.
    /// </summary>
    private void Send_SignInfo() {
        Send_UserID(1,
            506
        );
    }

    /// <summary>
    /// 60 = 8 header + 4 user ID + 36 password + three ints: prize type, gold paid and ingots paid.
    /// The reply on 518 goes to OnLogon_GetLuckyPrize.
    /// </summary>
    private void Send_LuckyPrize() {
        try {
            var msgLeng = 60;
            var buf = new ByteBuffer();
            RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, 1, 518);
            buf.WriteInt(Player.Instance.dwUserID);
            string encode = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 36);
            buf.WriteString(encode);
            buf.WriteInt(Player.Instance.LuckyPrizeType);
            buf.WriteInt(Player.Instance.LuckyPayGold);
            buf.WriteInt(Player.Instance.LuckyPayIngot);

            byte[] stream = buf.ToBytes();
            Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
        } catch (Exception e) {
            DRAVOLIN.Debug.Log(e.Message);
        }
    }
    private void Send_SignResult() {
        DRAVOLIN.Debug.Log("请求签到结果!");
        Send_NameAndPass(1,
            507
            );
    }
    /// <summary>
    /// The task list is emptied before the request so that the task-info replies rebuild it instead
    /// of adding duplicates.
    /// </summary>
    private void Send_DayTaskInfo() {
        Player.Instance.m_TaskList.Clear();
        Query_UserTask(1,
            601
            );
    }
    /// <summary>
    /// Field order here is user ID, task ID, then password, unlike the other 52-byte requests,
    /// which put the password second.
    /// </summary>
    private void Send_DayTaskResult() {
        try {
            var msgLeng = 52;
            var buf = new ByteBuffer();
            RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, 1, 512);
            string encode = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 36);
            buf.WriteInt(Player.Instance.dwUserID);
            buf.WriteInt(Player.Instance.m_CurTaskId);
            buf.WriteString(encode);

            byte[] stream = buf.ToBytes();
            Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
        } catch (Exception e) {
            DRAVOLIN.Debug.Log(e.Message);
        }
    }
    private void Send_RecommondGet() {
        Send_UserID(1,
            520
            );
    }

    /// <summary>
    /// The friend-room requests are delegated to Player.Instance.personalRoomData.
    /// </summary>
    private void Send_SearchRoomCodeInfo() {
        Player.Instance.personalRoomData.Send_SeachRoomCodeInfo();
    }
    private void Send_ReqFriendRoomRecord() {
        Player.Instance.personalRoomData.Send_ReqFriendRoomRecord();
    }
    private void Send_ReqFriendRoomRecordDetail() {
        Player.Instance.personalRoomData.Send_ReqRecordDetail();
    }
    private void Send_ReqFriendRoomCreatedRecord() {
        Player.Instance.personalRoomData.Send_ReqCreatedRecord();
    }
    private void Send_ReqFriendRoomJoinedRecord() {
        Player.Instance.personalRoomData.Send_ReqJoinedRecord();
    }
    private void Send_ShareRoomSuccess() {
        Player.Instance.personalRoomData.Send_SharePersonalSuccess();
    }



    /// <summary>
    /// The message list is emptied first because both the 513 and 514 replies append to it.
    /// </summary>
    private void Send_UserMsgInfo() {
        //个人信息
        Player.Instance.m_UserMsgList.Clear();
        Send_UserID(1,
            513
            );
    }
    /// <summary>
    /// Same 52-byte layout, with the last int taken from GetCurUserMsgId.
    /// </summary>
    private void Send_UserMsgUpdate() {
        try {
            var msgLeng = 52;
            var buf = new ByteBuffer();
            RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, 1, 515);
            string encode = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 36);
            buf.WriteInt(Player.Instance.dwUserID);
            buf.WriteString(encode);
            buf.WriteInt(Player.Instance.GetCurUserMsgId());

            byte[] stream = buf.ToBytes();
            Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
        } catch (Exception e) {
            DRAVOLIN.Debug.Log(e.Message);
        }
    }
    /// <summary>
    /// Sub 13 carries m_CurExchangeId. OnLogon_BuyScore handles the reply.
    /// </summary>
    private void Send_BuyGold() {
        try {
            var msgLeng = 52;
            var buf = new ByteBuffer();
            RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, 1, 13);
            string encode = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 36);
            buf.WriteInt(Player.Instance.dwUserID);
            buf.WriteString(encode);
            buf.WriteInt(Player.Instance.m_CurExchangeId);

            byte[] stream = buf.ToBytes();
            Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
        } catch (Exception e) {
            DRAVOLIN.Debug.Log(e.Message);
        }
    }
    /// <summary>
    /// 64 = 8 header + 4 user ID + 36 password + 4 exchange ID + 12 for the phone number taken from
    /// the dialog.
    /// </summary>
    private void Send_Exchange() {
        try {
            var msgLeng = 64;
            var buf = new ByteBuffer();
            RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, 1, 14);
            string encode = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 36);
            string phone = RoomResolveData.Instance.Get4scalPassword(Global.Instance.Dialog.GetPhone(), 12);
            buf.WriteInt(Player.Instance.dwUserID);
            buf.WriteString(encode);
            buf.WriteInt(Player.Instance.m_CurExchangeId);
            buf.WriteString(phone);

            byte[] stream = buf.ToBytes();
            Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
        } catch (Exception e) {
            DRAVOLIN.Debug.Log(e.Message);
        }
    }
    /// <summary>
    /// Header, user ID and page index. The reply records come back on 516 and 517 and are appended
    /// to m_ChangeRecordList.
    /// </summary>
    private void Send_ExchangeRecord(int pageIndex = 1) {
        //查询兑换记录
        short msgLeng = 16;
        var buf = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buf, msgLeng, 1, 15);
        buf.WriteInt(Player.Instance.dwUserID);
        buf.WriteInt(pageIndex);

        byte[] stream = buf.ToBytes();
        Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
    }

    /// <summary>
    /// Asks for rooms of every known game kind at once. Nothing is sent when m_GameList is empty.
    /// m_RoomList is emptied first so that OnServerLst_LstServer can tell when every kind has
    /// replied.
    /// </summary>
    private void Send_AllRoom() {
        try {
            if (Player.Instance.m_GameList.Count == 0) {
                return;
            }

            Player.Instance.m_RoomList.Clear();
            CMD_GP_MulitRoom gpMulti = new CMD_GP_MulitRoom();
            gpMulti.dwCount = Player.Instance.m_GameList.Count;
            // The kind array has a fixed 20 slots. Slots past dwCount are sent as 0; for example,
            // 3 games fill slots 0 to 2 and zero the other 17.
            for (int i = 0; i < 20; ++i) {
                if (i < gpMulti.dwCount) {
                    gpMulti.dwKindID[i] = Player.Instance.m_GameList[i].wKindID;
                } else {
                    gpMulti.dwKindID[i] = 0;
                }
            }
            // 8 header + 4 count + 20 kinds x 4 bytes = 92.
            int mainLeng = 8 + 4 + 20 * 4;

            ByteBuffer buf = new ByteBuffer();
            RoomResolveData.Instance.WriteHead(buf, (short)mainLeng, 1, 12);
            buf.WriteInt(gpMulti.dwCount);
            buf.WriteIntArray(gpMulti.dwKindID);

            byte[] stream = buf.ToBytes();
            Global.Instance.NetworkManager.SendMessage(stream, 0, mainLeng, 10000);
        } catch (Exception e) {
            DRAVOLIN.Debug.Log("房间列表：" + e.Message);
            Global.Instance.Dialog.ShowOne("房间列表：" + e.Message);
        }
    }
    private void Send_GetHornCount() {
        try {
            var msgLeng = 12;
            var buf = new ByteBuffer();
            RoomResolveData.Instance.WriteHead(buf, (short)msgLeng, 1, 519);
            buf.WriteInt(Player.Instance.dwUserID);

            byte[] stream = buf.ToBytes();
            Global.Instance.NetworkManager.SendMessage(stream, 0, msgLeng, 10000);
        } catch (Exception e) {
            DRAVOLIN.Debug.Log(e.Message);
        }
    }


    /// <summary>
    /// Confirm action of the relief-money dialog. It connects for FreeScore_Result, which sends the
    /// 509 request.
    /// </summary>
    private void ClickGetFreeScore() {
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.FreeScore_Result);
    }

    /// <summary>
    /// Runs on each arrival in the hall. After the first time it refreshes money or relief info.
    /// The first time it arms the sign request and activity dialog, or opens the rename prefab.
    /// Every call then restarts both timers and downloads the VIP, chat and tip tables if they are
    /// still empty.
    /// </summary>
    public void CalculateScore() {
        if (bLoginToHall) {
            // Below the minimum with relief counts left, the request is for relief info; otherwise
            // it only refreshes the money.
            if (Player.Instance.lUserScore + Player.Instance.lUserBank < m_LowGold && Player.Instance.m_LowScoreCount > 0) {
                //发送救助金
                Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.FreeScore_Info);
            } else {
                //发送账目查询
                Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.UserMoney);
            }
            if (Global.Instance.m_UI_Hall != null) {
                Global.Instance.m_UI_Hall.UpdateLineNum();
            }
            // With less than one second of free lucky-card time left, the hall shows the
            // lucky-card effect.
            if (Player.Instance.FreeLuckyTime < 1 && Global.Instance.m_UI_Hall != null) {
                Global.Instance.m_UI_Hall.m_Main.IsShowPapaEffect(true);
            }
        } else {
            // First entry after login: the one-shot sign request is armed, and it is used below
            // unless the rename prefab is shown instead.
            m_IsShowSing[3] = true;
            string[] uNames = Define.GetSplitStrArr(Player.Instance.szNickName, "`");
            int index = Player.Instance.szNickName.IndexOf('`');
            int lastIndex = Player.Instance.szNickName.LastIndexOf('`');
            // A nickname whose first backtick is at index 0 and last at index 3, such as a
            // nickname beginning "`ab`", opens the NewPlayerName prefab under Canvas_Lobby instead
            // of asking for sign info.
            if (index == 0 && lastIndex == 3) {
                GameObject p = GameObject.Find("Canvas_Lobby");
                if (p != null) {
                    Loader.Instance.LoadPrefab("Lobby", "NewPlayerName", (obj) => {
                        obj.transform.SetParent(p.transform, false);
                        obj.transform.localScale = Vector3.one;
                        obj.transform.localPosition = new Vector3(0, 0, -200);
                        obj.AddComponent<NewPlayerName>();
                    });
                }
            } else {
                //发送签到信息
                RequestSign();
            }
            //解决各种渠道到Hall的事件
            bLoginToHall = true;
            Global.Instance.Umeng.SignIn(Player.Instance.dwUserID.ToString());
            Global.Instance.FreePrefab();
            m_IsShowSing[2] = true;
        }
        // Both countdowns are rebuilt from the current Player values on every call, and each one
        // first removes its earlier timer.
        ReCalCardTime();
        ReCalPapaleFreeTime();
        if (Global.Instance.m_UI_Hall != null) {
            Global.Instance.m_UI_Hall.InitUserInfo();
            Global.Instance.m_UI_Hall.IsHideBtnList();
        }

        // Each table is downloaded only while its list is empty, so later hall entries reuse what
        // was loaded.
        if (Player.Instance.VIP_ViewDataList.Count == 0) {
            Global.Instance.ReadFileManager.DownLoadRes(LobbyCmd.ServerPath_VipList, InitVipData);
        }
        if (Player.Instance.m_ChatData.Count == 0) {
            Global.Instance.ReadFileManager.DownLoadRes(LobbyCmd.ServerPath_ChatList, InitChatData);
        }
        if (Player.Instance.m_LoadintTipData.Count == 0) {
            Global.Instance.ReadFileManager.DownLoadRes(LobbyCmd.ServerPath_LoadingTipList, InitLoadingTipData);
        }
        RoomBtnData.Instance.Init();
    }
    /// <summary>
    /// ID of the running card-time timer. An empty string means there is none to remove.
    /// </summary>
    string timer = string.Empty;                       //记住卡时间 
    /// <summary>
    /// Restarts a 60-second repeating timer sized from CalCardTime. Nothing is scheduled for 60 or
    /// less, though an earlier timer is still removed.
    /// </summary>
    private void ReCalCardTime() {
        if (!string.IsNullOrEmpty(timer)) TimerManager.RemoveTimer(timer);
        if (Player.Instance.CalCardTime > 60) {
            // For example, CalCardTime 3600 gives 60 ticks. On tick 60 the timer removes itself
            // and allTime goes back to 0.
            allTime = Player.Instance.CalCardTime / 60;             //计算要减的次数
            timer = TimerManager.AddTimer(60, (count) => {
                // Each tick only clamps OnlineRewardData's curTime at 0; the card time itself is
                // not changed here.
                if (OnlineRewardData.Instance.curTime < 0) OnlineRewardData.Instance.curTime = 0;
                if (count >= allTime) {
                    allTime = 0;
                    TimerManager.RemoveTimer(timer);
                }
            }, allTime);
        }
    }
    #region 重新加载免费手气卡
    /// <summary>
    /// Counts down the free lucky-card time in ticks of limit seconds. Each tick reports
    /// FreeLuckyTime, and the last tick fires m_PapaleFreeTimeEvent. At or below limit, the time is
    /// zeroed and the event fires at once.
    /// </summary>
    public void ReCalPapaleFreeTime(int limit = 60) {
        if (!string.IsNullOrEmpty(freeCountdownTimer)) TimerManager.RemoveTimer(freeCountdownTimer);
        if (Player.Instance.FreeLuckyTime > limit) {
            if (Global.Instance.m_UI_Hall != null) {
                Global.Instance.m_UI_Hall.m_Main.IsShowPapaEffect(false);
            }
            // With 300 seconds and the default limit of 60, there are 5 ticks. The check count >=
            // freeAllTime stops the timer on the fifth.
            freeAllTime = Player.Instance.FreeLuckyTime / limit;
            freeCountdownTimer = TimerManager.AddTimer(limit, (count) => {
                DRAVOLIN.Debug.Log("Player.Instance.FreeLuckyTime = " + Player.Instance.FreeLuckyTime + " limit = " + limit + " count = " + count + " time = " + UnityEngine.Time.time);
                if (m_PapaleTimeCountEvent != null) {
                    m_PapaleTimeCountEvent(Player.Instance.FreeLuckyTime);
                }
                if (count >= freeAllTime) {
                    freeAllTime = 0;
                    TimerManager.RemoveTimer(freeCountdownTimer);
                    //post Event 通知大厅出现手气卡
                    if (m_PapaleFreeTimeEvent != null) {
                        m_PapaleFreeTimeEvent();
                    }
                }
            }, freeAllTime);
        } else {
            // Zeroing the time here makes CalculateScore's FreeLuckyTime < 1 test show the
            // lucky-card effect on the next hall refresh.
            Player.Instance.FreeLuckyTime = 0;
            if (m_PapaleFreeTimeEvent != null) {
                m_PapaleFreeTimeEvent();
            }
        }
    }
    #endregion

    /// <summary>
    /// ID of the lucky-card countdown timer. It is removed before each new countdown.
    /// </summary>
    private string freeCountdownTimer = string.Empty;  //记住免费时间 

    /// <summary>
    /// Step of the post-login request chain. Login means the chain has finished.
    /// </summary>
    private NetDetailType m_CurNetType = NetDetailType.Login;
    /// <summary>
    /// Moves the post-login chain on by one request. Sign_Info leads to AllRoom, then UserMsg_Info,
    /// then GetPropList, and finally back to Login. FreeScore_Info also leads to UserMsg_Info.
    /// Nothing happens while the network is in the room scene.
    /// </summary>
    private void NextConnect() {
        if (NetworkManager.m_SceneType == SceneEnum.Scene_Room) {
            return;
        }
        DRAVOLIN.Debug.Log("-------------------" + m_CurNetType + "   " + Time.time);
        if (m_CurNetType == NetDetailType.AllRoom) {
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.UserMsg_Info);
            m_CurNetType = NetDetailType.UserMsg_Info;
        } else if (m_CurNetType == NetDetailType.UserMsg_Info) {
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.GetPropList);
            m_CurNetType = NetDetailType.GetPropList;
        } else if (m_CurNetType == NetDetailType.Sign_Info) {
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.AllRoom);
            m_CurNetType = NetDetailType.AllRoom;
        } else if (m_CurNetType == NetDetailType.FreeScore_Info) {
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.UserMsg_Info);
            m_CurNetType = NetDetailType.UserMsg_Info;
        } else if (m_CurNetType == NetDetailType.GetPropList) {
            // Reaching Login ends the chain, and OnLogon_SignOP then closes the connection instead
            // of restarting it.
            m_CurNetType = NetDetailType.Login;
        }
    }
    /// <summary>
    /// Sends the first-entry requests: sign info only when bDayFirstLogin is above zero, the
    /// personal messages, and relief info when the player is short of money.
    /// </summary>
    private void FirstEnter_Client() {
        //请求签到信息
        if (bDayFirstLogin > 0) {
            Send_SignInfo();
        }
        //请求消息信息
        Send_UserMsgInfo();
        //自动发送免费金币
        if (Player.Instance.lUserScore + Player.Instance.lUserBank < m_LowGold && Player.Instance.m_LowScoreCount > 0) {
            Send_FreeScoreInfo();
        }
    }
    /// <summary>
    /// Connects for relief info only under the same shortfall test used in CalculateScore.
    /// </summary>
    public void RequestFreeScore() {
        //自动发送免费金币
        if (Player.Instance.lUserScore + Player.Instance.lUserBank < m_LowGold && Player.Instance.m_LowScoreCount > 0) {
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.FreeScore_Info);
        }
    }
    /// <summary>
    /// Gives back three relief counts and marks the next login as the first of the day.
    /// </summary>
    private void ReceiveUpdateDateTime() {
        Player.Instance.m_LowScoreCount = 3;
        bDayFirstLogin = 1;
    }

    /// <summary>
    /// Opens the game URL with a random number from 0 to 999999 and the union ID appended, then
    /// quits the application.
    /// </summary>
    private void VersionUpdate() {
        Application.OpenURL(LobbyCmd.Server_Game_Url + "?v=" + UnityEngine.Random.Range(0, 1000000) + "?unionid=" + LobbyCmd.Game_UnionID);
        Application.Quit();
    }
    public void ResetVersion() {
    }
    private void ExitGame() {
        Application.Quit();
    }
    /// <summary>
    /// Opens the change-account dialog and fills in the account kept from a code-100 login error.
    /// </summary>
    private void CheckErrorCode() {
        Global.Instance.Dialog.Show(DialogType.ChangeAccount, 1);
        Global.Instance.Dialog.SetErrorAccount(m_Error_Account);
    }

    #endregion

    /// <summary>
    /// Turns a NetDetailType into its outgoing request. Several types are sent by the dialog or
    /// hall UI instead of this class, and types not listed are ignored.
    /// </summary>
    public void SucceedHallNet(NetDetailType type) {
        switch (type) {
            case NetDetailType.Check:
                Check();
                break;
            case NetDetailType.Login:    //登录
                SendLogin();
                break;
            case NetDetailType.LocalLogin:    //账号登录
                SendLocalLogin();
                break;
            case NetDetailType.ChangeLogin: //切换登录
                SendChangeLogin();
                break;
            case NetDetailType.BindName:   //绑定账户
                Global.Instance.Dialog.Send_BindName();
                break;
            case NetDetailType.UserPass: //修改登录密码
                Global.Instance.Dialog.Send_UpdateUserPassword();
                break;
            case NetDetailType.UserMoney: //重新刷新金币
                Send_UserMoney();
                break;
            case NetDetailType.FreeScore_Info://发送救助金信息
                Send_FreeScoreInfo();
                break;
            case NetDetailType.FreeScore_Result://发送救助金结果
                Send_FreeScoreResult();
                break;
            case NetDetailType.Sign_Info:   //查询签到信息
                Send_SignInfo();
                break;
            case NetDetailType.Sign_Result: //发送签到结果
                Send_SignResult();
                break;
            case NetDetailType.Task_Info:   //查询每日任务信息
                Send_DayTaskInfo();
                break;
            case NetDetailType.Task_Result: //请求每日任务结果
                Send_DayTaskResult();
                break;
            case NetDetailType.UserMsg_Info: //请求个人消息信息
                Send_UserMsgInfo();
                break;
            case NetDetailType.UserMsg_Update: //阅读消息更新
                Send_UserMsgUpdate();
                break;
            case NetDetailType.UserName://更改名字
                Global.Instance.m_UI_Hall.Send_UpdateUserName();
                break;
            case NetDetailType.FirstUserName://第一次更改名字
                Global.Instance.m_UI_Hall.SendNewNickName();
                break;
            case NetDetailType.LuckyPrize://请求转盘:
                Send_LuckyPrize();
                break;
            case NetDetailType.RoomList:  //请求房间列表
                SendGameRoom();
                break;
            case NetDetailType.BankPass_Creat://请求创建银行密码
                Global.Instance.Dialog.Send_CreatBankPass();
                break;
            case NetDetailType.BankPass_Update://请求修改银行密码
                Global.Instance.Dialog.Send_UpdateBankPass();
                break;
            case NetDetailType.BankOp://请求银行操作
                Global.Instance.Dialog.Send_UpdateBankScore();
                break;
            case NetDetailType.FirstEnter_Client://请求第一次进入请求广播
                FirstEnter_Client();
                break;
            case NetDetailType.AllRoom://请求所有房间信息
                Send_AllRoom();
                break;
            case NetDetailType.BuyGold:
                Send_BuyGold();
                break;
            case NetDetailType.Exchange:
                Send_Exchange();
                break;
            case NetDetailType.ExchangeRecords://兑换记录
                Send_ExchangeRecord();
                break;
            case NetDetailType.VIPGift://vip特权
                Send_VIP_LevGift();
                break;
            case NetDetailType.VIPGlod://vip每天领取
                Send_VIP_DaySign();
                break;
            case NetDetailType.GetPropList://查询游戏道具
                SendGetGameProp(0);
                break;
            case NetDetailType.BuyGameProp://购买游戏道具
                SendBuyGameProp();
                break;
            case NetDetailType.RecommondGet://领取推广值
                Send_RecommondGet();
                break;
            case NetDetailType.InputRoomCode:
                Send_SearchRoomCodeInfo();
                break;
            case NetDetailType.FriendRoomRecord:
                Send_ReqFriendRoomRecord();
                break;
            case NetDetailType.FriendRoomRecordDetail:
                Send_ReqFriendRoomRecordDetail();
                break;
            case NetDetailType.FriendRoomCreatedRecord:
                Send_ReqFriendRoomCreatedRecord();
                break;
            case NetDetailType.FriendRoomJoinedRecord:
                Send_ReqFriendRoomJoinedRecord();
                break;
            case NetDetailType.FriendShareRoomSuccess:
                Send_ShareRoomSuccess();
                break;
            default:
                break;
        }
    }
    #region 设置数据

    /// <summary>
    /// 初始化VIP信息
    /// </summary>
    public void InitVipData(WWW www) {
        // Each line is "limit|tip|item,item,...". Lines with fewer than three fields are skipped,
        // and the limit becomes 0 when it is not a number.
        string vipStr = www.text;
        Player.Instance.VIP_ViewDataList.Clear();
        string[] arrVip = Define.GetSplitStrArr(vipStr, "\n");
        for (int i = 0; i < arrVip.Length; i++) {
            string[] subVips = Define.GetSplitStrArr(arrVip[i], "|");
            if (subVips.Length < 3) continue;
            VipViewData vipView = new VipViewData();
            int limitValue = 0;
            int.TryParse(subVips[0], out limitValue);
            string[] subValues = Define.GetSplitStrArr(subVips[2], ",");
            for (int j = 0; j < subValues.Length; j++) {
                vipView.m_Content.Add(subValues[j]);
            }
            vipView.m_VipLev = i + 1;
            vipView.m_MaxValue = limitValue;
            vipView.m_Tip = subVips[1];
            Player.Instance.VIP_ViewDataList.Add(vipView);
        }
    }
    /// <summary>
    /// 初始化聊天列表
    /// </summary>
    /// <param name="www"></param>
    public void InitChatData(WWW www) {
        // Each line is "key|text|text...". Everything after the first field becomes the list for
        // that key, a non-numeric key becomes 0, and a repeated key replaces the earlier list.
        string str = www.text;
        Player.Instance.m_ChatData.Clear();
        string[] arrVip = Define.GetSplitStrArr(str, "\n");
        for (int i = 0; i < arrVip.Length; i++) {
            string[] subVips = Define.GetSplitStrArr(arrVip[i], "|");
            if (subVips.Length < 2) continue;
            int key = 0;
            int.TryParse(subVips[0].Trim(), out key);
            List<string> lstValue = new List<string>();
            for (int j = 1; j < subVips.Length; j++) {
                lstValue.Add(subVips[j]);
            }
            if (!Player.Instance.m_ChatData.ContainsKey(key)) {
                Player.Instance.m_ChatData.Add(key, lstValue);
            } else {
                Player.Instance.m_ChatData[key] = lstValue;
            }
        }
    }
    /// <summary>
    /// 初始化Tip
    /// </summary>
    /// <param name="www"></param>
    public void InitLoadingTipData(WWW www) {
        // Same format and rules as InitChatData, filling the loading-tip table instead.
        string str = www.text;
        Player.Instance.m_LoadintTipData.Clear();
        string[] arrVip = Define.GetSplitStrArr(str, "\n");
        for (int i = 0; i < arrVip.Length; i++) {
            string[] subVips = Define.GetSplitStrArr(arrVip[i], "|");
            if (subVips.Length < 2) continue;
            int key = 0;
            int.TryParse(subVips[0].Trim(), out key);
            List<string> lstValue = new List<string>();
            for (int j = 1; j < subVips.Length; j++) {
                lstValue.Add(subVips[j]);
            }
            if (!Player.Instance.m_LoadintTipData.ContainsKey(key)) {
                Player.Instance.m_LoadintTipData.Add(key, lstValue);
            } else {
                Player.Instance.m_LoadintTipData[key] = lstValue;
            }
        }
    }


    /// <summary>
    /// 初始化名字
    /// </summary>
    public void InitFirstNameList(WWW www) {
        // Every line is kept as an entry, including an empty one if the split returns it.
        string str = www.text;
        m_FirstNameList.Clear();
        string[] arr = Define.GetSplitStrArr(str, "\n");
        for (int i = 0; i < arr.Length; i++) {
            m_FirstNameList.Add(arr[i]);
        }
    }
    /// <summary>
    /// 初始化名字
    /// </summary>
    public void InitSecondNameList(WWW www) {
        string str = www.text;
        m_SecondNameList.Clear();
        string[] arr = Define.GetSplitStrArr(str, "\n");
        for (int i = 0; i < arr.Length; i++) {
            m_SecondNameList.Add(arr[i]);
        }
    }
    /// <summary>
    /// 获取随机字符名字
    /// </summary>
    /// <returns></returns>
    public string GetRandomName(string strPrefix) {
        // Prefixes of 4 characters or fewer as measured by TrueLength get a random number from 0
        // to 99999 appended; for example, "abc" can become "abc4217". Longer prefixes are cut by
        // Truncation to MAXLENGTH - 2 = 10.
        const int MINLENGTH = 4;
        const int MAXLENGTH = 12;
        int _count = evleren.ToolsUseful.TrueLength(strPrefix);
        if (_count <= MINLENGTH) {
            strPrefix += UnityEngine.Random.Range(0, (int)Mathf.Pow(10, 5)).ToString();
        } else {
            strPrefix = evleren.ToolsUseful.Truncation(strPrefix, MAXLENGTH - 2);
        }
        return strPrefix;
    }

    /// <summary>
    /// Keeps at most Define.MAX_GAME_SYSMSG_COUNT messages. Adding one past the limit drops the
    /// oldest.
    /// </summary>
    public void AddAllGameMsg(CMD_All_GameMsg gameMsg) {
        GameMsgQueue.Enqueue(gameMsg);
        if (GameMsgQueue.Count > Define.MAX_GAME_SYSMSG_COUNT) {
            GameMsgQueue.Dequeue();
        }
    }
    #endregion
    /// <summary>
    /// Plays the reward effect for one item. When it ends, it flashes the matching hall currency:
    /// jingbi maps to Gold, jiangbei to Exchange, yuanbao to Rmb, and anything else to BuyProp.
    /// Nothing happens without the hall UI.
    /// </summary>
    private void ShowReward(Transform parent, ProduceIconType ptype, int count) {
        if (Global.Instance.m_UI_Hall == null) {
            return;
        }
        List<ProduceIconData> dataList = new List<ProduceIconData>();
        ProduceIconData data = new ProduceIconData(ptype, count);
        dataList.Add(data);
        Global.Instance.NumList.ShowRewardEffect(parent, dataList, () => {
            ShopType shopType = ShopType.BuyProp;
            if (ptype == ProduceIconType.jingbi) {
                shopType = ShopType.Gold;
            } else if (ptype == ProduceIconType.jiangbei) {
                shopType = ShopType.Exchange;
            } else if (ptype == ProduceIconType.yuanbao) {
                shopType = ShopType.Rmb;
            }
            Global.Instance.m_UI_Hall.m_Main.ShwoGoldEffect(shopType);
        });
    }
    /// <summary>
    /// Passes audio changes to room scenes only; inside the hall scene the event is not raised.
    /// </summary>
    private void UpdateGameSoune(MsgType type, float music = 0.5f, float sound = 0.5f, int mute = 0) {
        if (Global.Instance.SceneManager.m_CurSence == SceneEnum.Scene_Hall) return;
        if (Event_RoomSoundSet != null) {
            Event_RoomSoundSet(type, music, sound, mute);
        }
    }
    /// <summary>
    /// One saved account row. The field defaults apply to columns that a short row does not
    /// contain.
    /// </summary>
    public class LoginMsg {
        public int ID = 0;
        public byte bActive = 1;
        public string Account = string.Empty;
        public string PassWord = string.Empty;
        public int PlazaVersion = 0;
        public int SignIndex = 0;
        public int bSigned = 0;
        public float Music = 0.5f;
        public float Sound = 1.0f;
        public byte bMute = 0;
        public byte blVibration = 1;
        public int nLoginChannel = 0;
    }
    /// <summary>
    /// Each value equals the column index of that field in a saved row, so UpdateFile's type and
    /// the file layout must stay in step.
    /// </summary>
    public enum MsgType {
        ID = 0,
        Active = 1,
        Account = 2,
        PassWord = 3,
        PlazaVersion = 4,
        SignIndex = 5,
        Sign = 6,
        Music = 7,
        Sound = 8,
        Mute = 9,
        Vibration = 10,
        LoginChannel = 11
    }
    #region 进程处理
    /// <summary>
    /// Shared handler signature. buf is read forward from the body, and buffer and bufferSize are
    /// there for handlers that parse by raw offset or count records.
    /// </summary>
    public delegate void Processer(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize);

    /// <summary>
    /// Forwards to the sub handler under main 1. An unknown sub code is dropped silently.
    /// </summary>
    private void OnMain_Logon(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        if (_dictSubProcesser[1].ContainsKey(subID)) {
            _dictSubProcesser[1][subID](subID, ref buf, ref cmdhead, buffer, bufferSize);
        }
    }
    private void OnMain_ServerList(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        if (_dictSubProcesser[2].ContainsKey(subID)) {
            _dictSubProcesser[2][subID](subID, ref buf, ref cmdhead, buffer, bufferSize);
        }
    }
    private void OnMain_System(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        if (_dictSubProcesser[3].ContainsKey(subID)) {
            _dictSubProcesser[3][subID](subID, ref buf, ref cmdhead, buffer, bufferSize);
        }
    }


    /// <summary>
    /// Stores the error code in NetworkManager. Code 100 keeps the returned account for
    /// CheckErrorCode without a dialog; any other code shows the description.
    /// </summary>
    private void OnLogon_Error(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_LogonError logonError = new CMD_GP_LogonError(buf);
        NetworkManager.m_ErrorCode = logonError.lErrorCode;
        string szText = logonError.szErrorDescribe;
        if (logonError.lErrorCode == 100) {
            m_Error_Account = logonError.szAccounts;
        } else {
            if (Global.Instance.Dialog != null) {
                Global.Instance.Dialog.ShowOne(szText);
            }
        }
        DRAVOLIN.Debug.LogError(szText);
        DRAVOLIN.Debug.Log("登录失败：" + szText);
    }
    /// <summary>
    /// Copies the fixed login fields into Player, then walks the tagged extras for account,
    /// nickname and password. It saves a row for a new or switched account and raises the
    /// login-success event.
    /// </summary>
    private void OnLogon_Success(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        DRAVOLIN.Debug.Log("登陆成功！！！");
        //登录成功，标记不需要联机进入
        PlayerPrefs.SetInt(Define.BeenLoaded, 1);
        //解析属性
        int curLength = Define.HeadCmdSize;
        // The fixed part is read from buf. The tagged extras below are read by byte offset from
        // the raw buffer.
        CMD_GP_LogonSuccess logonSucceed = new CMD_GP_LogonSuccess(buf);
        Player.Instance.wFaceID = logonSucceed.wFaceID;
        Player.Instance.cbGender = logonSucceed.cbGender;
        Player.Instance.cbMember = logonSucceed.cbMember;
        Player.Instance.dwUserID = logonSucceed.dwUserID;
        Player.Instance.dwGameID = logonSucceed.dwGameID;
        Player.Instance.dwExperience = logonSucceed.dwExperience;
        Player.Instance.lUserScore = logonSucceed.lUserScore;
        Player.Instance.lUserBank = logonSucceed.lUserBank;
        Player.Instance.bMoorMachine = logonSucceed.bMoorMachine;
        Player.Instance.LineType = logonSucceed.lineType;
        Player.Instance.bConfirmAccounts = logonSucceed.bConfirmAccounts;  //0非        1是
        Player.Instance.bBankExists = logonSucceed.bBankExists;            //0非        1是
        // The server value is taken only while the local flag is 0, so a pending 1 from an earlier
        // login is kept.
        if (bDayFirstLogin == 0) {
            bDayFirstLogin = logonSucceed.bDayFirstLogon;
        }
        DRAVOLIN.Debug.Log("是否第一次登录 = " + bDayFirstLogin);

        // The extras start after the header and the 332 bytes of the fixed part.
        curLength += 332;
        int unit = 4;
        // Each extra is a 4-byte descriptor followed by WDataSize payload bytes. For example, a
        // descriptor {3, 10} at offset p reads 10 bytes at p+4 as the account, and the next
        // descriptor starts at p+14.
        while (curLength <= cmdhead.CmdInfo.wDataSize - unit) {
            //类型 和大小
            object recvValue = DataConvert.BytesToClass(buffer, typeof(tagDataDescribe), curLength, 2);
            if (recvValue == null) return;
            tagDataDescribe dataInfo = (tagDataDescribe)recvValue;
            curLength += unit;
            // A zero tag or size ends the list. So does a payload that would run past wDataSize,
            // which stops reading beyond the packet.
            if (dataInfo.WDataDescribe == 0 || dataInfo.WDataSize == 0) {
                break;
            }
            if (curLength + dataInfo.WDataSize > cmdhead.CmdInfo.wDataSize) {
                break;
            }
            // Tag 3 is the account, 11 the nickname and 4 the password, each decoded as UTF-8.
            // Other tags are skipped by their size.
            switch (dataInfo.WDataDescribe) {
                case 3:
                    byte[] _Account = new byte[dataInfo.WDataSize];
                    Buffer.BlockCopy(buffer, curLength, _Account, 0, dataInfo.WDataSize);
                    Player.Instance.szAccounts = Encoding.UTF8.GetString(_Account);
                    break;
                case 11:
                    byte[] _nValue = new byte[dataInfo.WDataSize];
                    Buffer.BlockCopy(buffer, curLength, _nValue, 0, dataInfo.WDataSize);
                    Player.Instance.szNickName = Encoding.UTF8.GetString(_nValue);
                    break;
                case 4:
                    byte[] _Passwrod = new byte[dataInfo.WDataSize];
                    Buffer.BlockCopy(buffer, curLength, _Passwrod, 0, dataInfo.WDataSize);
                    Player.Instance.szPassword = Encoding.UTF8.GetString(_Passwrod);
                    break;
                default:
                    break;
            }
            //流标记
            curLength += dataInfo.WDataSize;
        }
        //如果是登录时注册的话就把信息写进文件中
        if (IsRegist) {
            DRAVOLIN.Debug.Log(" ==================== old = " + m_LogingMsg.Account);
            DRAVOLIN.Debug.Log("========================== new  = " + Player.Instance.szAccounts);
            Core.Loger.Show("注册成功 new account = " + Player.Instance.szAccounts);
            // The server-assigned ID and account replace the registration values, and the row is
            // saved and loaded as the current login.
            m_LogingMsg.ID = Player.Instance.dwUserID;
            m_LogingMsg.Account = Player.Instance.szAccounts;
            AddFile(m_LogingMsg);
            UpdateLoginValues(m_LogingMsg);
            IsRegist = false;
        }
        // The previously chosen row is marked inactive before the new account's row is added.
        if (IsChangeLogin) {
            UpdateFile(MsgType.Active, "0");
            LoginMsg msg = new LoginMsg() {
                Account = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szAccounts, 32),
                PassWord = RoomResolveData.Instance.Get4scalPassword(GlobalLobby.HashString(Global.Instance.Dialog.GetChangeAccount_Pass()), 33),
                PlazaVersion = 1572875,
                ID = Player.Instance.dwUserID,
                bActive = 1,
                bSigned = (byte)(logonSucceed.bDayFirstLogon == 0 ? 1 : 0)
            };
            AddFile(msg);
            UpdateLoginValues(msg);
            Global.Instance.Dialog.ClearAllDialog();
        }
        // Emptied so that the kind-list packets after login rebuild it without duplicates.
        Player.Instance.m_GameList.Clear();
        RoomResolveData.Instance.RecordMsg("大厅登录成功!");
        DRAVOLIN.Debug.Log("大厅登录成功:" + Player.Instance.szNickName + ":" + Player.Instance.cbGender + ":" + Player.Instance.VIP_Level);
        Player.Instance._event.OnLoginSuccessEvent();
    }
    /// <summary>
    /// Fields are read strictly in wire order, including the padding reads. Adding or moving a
    /// field shifts everything after it.
    /// </summary>
    private void OnLogon_AdditionScore(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        var result = new CMD_GP_AdditionScore();
        result.dwLottery = buf.ReadInt();       // 奖券数据
        result.dwIngot = buf.ReadInt();         // 元宝数据
        result.dwVip = buf.ReadInt();           // VIP等级
        result.dwCalCardTime = buf.ReadInt();   // 记牌器使用时间
        result.dwFreeLuckyTime = buf.ReadInt(); // 手气卡时间
        result.dwVipOverTimes = buf.ReadInt();  // VIP剩余时间
        result.dwHornCount = buf.ReadInt();     // VIP喇叭数据
        result.VIP_Value = buf.ReadInt();       // VIP成长值
        result.dwMinimum = buf.ReadInt();       // 每日最少金币数
        result.szVipGift = buf.ReadString(10); // VIP特权是否领取
        result.bVipOverTime = buf.ReadByte();  // 是否过期 
        // The server sends 1 for "not yet taken" and 0 for "taken"; VIP_bSign is true once taken.
        result.bVipGetScore = buf.ReadByte();  // 1 表示未领取  0 表示已领取
        result.dwRecommondScore = buf.ReadInt(); // 推广值
        result.dwRecommondGet = buf.ReadInt(); // 是否领取推广值   
        result.bPhone = buf.ReadByte(); // 绑定手机
        // Three padding bytes follow the one-byte phone flag, and three more follow the one-byte
        // shared flag.
        buf.ReadBytes(3); //空的对齐 占位
        result.dwRoomCard = buf.ReadInt();  // 房卡数量
        result.bCardShared = buf.ReadBool();  // 是否分享
        buf.ReadBytes(3);  //空的对齐 占位

        Player pl = Player.Instance;
        pl.m_ExchangeNum = result.dwLottery;
        pl.m_RmbNum = result.dwIngot;
        pl.VIP_Level = result.dwVip;
        pl.CalCardTime = result.dwCalCardTime;
        pl.FreeLuckyTime = result.dwFreeLuckyTime;
        pl.VIP_ResidueTime = result.dwVipOverTimes;
        pl.VIP_Value = result.VIP_Value;
        // The flag is the reverse of the byte: 0 sets VIP_bTimeOver true.
        pl.VIP_bTimeOver = (result.bVipOverTime == 0);
        pl.VIP_bSign = (result.bVipGetScore == 0);
        pl.lHornCount = result.dwHornCount;
        // The server's daily minimum replaces the local 500 used by every relief-money check.
        m_LowGold = result.dwMinimum;
        pl.m_RecommondScore = result.dwRecommondScore;
        pl.m_RecommondGet = result.dwRecommondGet;
        pl.m_bPhone = result.bPhone;
        pl.currency.ReSet(CurrencyType.RoomCard, result.dwRoomCard);
        pl.m_bGainCardByShared = result.bCardShared;

        Player.Instance.VIP_bGet.Clear();
        // One flag per character of the 10-character string: '0' adds true and any other character
        // false.
        foreach (char c in result.szVipGift) {
            bool need = c.Equals('0') ? true : false;
            Player.Instance.VIP_bGet.Add(need);
        }
        if (Global.Instance.m_UI_Hall != null) {
            Global.Instance.m_UI_Hall.InitUserInfo();
        }
        DRAVOLIN.Debug.Log("推荐值 = " + result.dwRecommondScore + " 推荐领取 = " + result.dwRecommondGet);
        DRAVOLIN.Debug.Log("奖券 = " + Player.Instance.m_ExchangeNum + " 元宝 = " + Player.Instance.m_RmbNum
            + "p.FreeLuckyTime = " + pl.FreeLuckyTime);
        DRAVOLIN.Debug.Log("VIP等级： " + Player.Instance.VIP_Level + ", VIP剩余天数： " + Player.Instance.VIP_ResidueTime + " ，VIP成长值: " + pl.VIP_Value + ", 是否已经领取了金币: " + Player.Instance.VIP_bSign + "\n");
    }
    /// <summary>
    /// Marks the login successful and enters the hall, unless OnSystem_Version reported a new
    /// version, in which case the version prompt decides.
    /// </summary>
    private void OnLogon_Finish(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        DRAVOLIN.Debug.Log("OnLogon_Finish");

        DRAVOLIN.Debug.Log("大厅登陆完成，进入大厅!");
        RoomResolveData.Instance.RecordMsg("大厅登陆完成");
        bLoginSucceed = true;
        if (m_NewVersion > 0) {
        } else {
            EnterHall();
        }
    }

    /// <summary>
    /// Any nonzero byte turns Define.m_bShow on. The version packet below writes the same flag, so
    /// whichever arrives last decides.
    /// </summary>
    private void OnLogon_PhoneControl(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        byte isPlay = buf.ReadByte();
        DRAVOLIN.Debug.Log("控制显示 = " + isPlay);
        Define.m_bShow = isPlay > 0 ? true : false;
    }
    private void OnLogon_PhoneVersion(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        int version = buf.ReadInt();
        // m_bShow becomes true when the server's version differs from LobbyCmd.Game_Version.
        Define.m_bShow = (version != LobbyCmd.Game_Version ? true : false);
    }
    /// <summary>
    /// Refreshes name and gender on success. The server's message is shown either way, and closing
    /// it calls RequestSign, which sends only while the one-shot flag is armed.
    /// </summary>
    private void OnLogon_UpdateUserInfo(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_OperateResult cmdOp = new CMD_GP_OperateResult(buf);
        if (cmdOp.lErrorCode == 0) {
            if (Global.Instance.m_UI_Hall != null) {
                Global.Instance.m_UI_Hall.UpdateNameAndSex();
            }
        }
        Global.Instance.Dialog.ShowOne(cmdOp.szErrorDescribe, RequestSign);
        Global.Instance.NetworkManager.Close();
    }
    /// <summary>
    /// The handlers for single operations show the outcome and close the connection, since each
    /// request opens its own connection.
    /// </summary>
    private void OnLogon_UpdateLogonPass(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_OperateResult cmdOp = new CMD_GP_OperateResult(buf);
        if (cmdOp.lErrorCode == 0) {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_updatePasswordSucceed, null);
            Global.Instance.Dialog.UpdatePassword();
        } else {
            Global.Instance.Dialog.ShowOne(cmdOp.szErrorDescribe, null);
        }
        Global.Instance.NetworkManager.Close();
    }
    /// <summary>
    /// A successful password change also marks that a bank password now exists.
    /// </summary>
    private void OnLogon_UpdateBankPass(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_OperateResult cmdOp = new CMD_GP_OperateResult(buf);
        Core.Loger.Show("S -> C 修改银行密码: " + (cmdOp.lErrorCode == 0));
        if (cmdOp.lErrorCode == 0) {
            Player.Instance.bBankExists = 1;
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_updateBankPasswordSucceed, null);
        } else {
            Global.Instance.Dialog.ShowOne(cmdOp.szErrorDescribe, null);
        }
        Global.Instance.NetworkManager.Close();
    }
    private void OnLogon_UserBankOP(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_OperateResult cmdOp = new CMD_GP_OperateResult(buf);
        Core.Loger.Show("S->C 存钱取钱银行操作");
        if (cmdOp.lErrorCode == 0) {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_updateOperationSucceed, null);
            Global.Instance.Dialog.UpdateGoldAndBankGold();
        } else {
            string str = cmdOp.szErrorDescribe;
            Global.Instance.Dialog.ShowOne(str, null);
        }

        Global.Instance.NetworkManager.Close();
    }
    private void OnLogon_UpdateUserName(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_OperateResult cmdOp = new CMD_GP_OperateResult(buf);
        if (cmdOp.lErrorCode == 0) {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_bindAccountSucceed, null);
            Global.Instance.Dialog.UpdateBind();
        } else {
            Global.Instance.Dialog.ShowOne(cmdOp.szErrorDescribe, null);
        }
        Global.Instance.NetworkManager.Close();
    }
    /// <summary>
    /// Overwrites score, lottery, ingots and room cards with the server's totals, asks for relief
    /// info if still short, and closes the connection.
    /// </summary>
    private void OnLogon_RegetUserMoney(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_ReturnUserMoney cmd = new CMD_GP_ReturnUserMoney();
        cmd.dwScore = buf.ReadInt();
        cmd.dwLottery = buf.ReadInt();
        cmd.dwIngot = buf.ReadInt();
        cmd.dwRoomCard = buf.ReadInt();
        Player.Instance.lUserScore = cmd.dwScore;
        Player.Instance.m_ExchangeNum = cmd.dwLottery;
        Player.Instance.m_RmbNum = cmd.dwIngot;
        Player.Instance.currency.ReSet(CurrencyType.RoomCard, cmd.dwRoomCard);
        if (Player.Instance.lUserScore + Player.Instance.lUserBank < m_LowGold && Player.Instance.m_LowScoreCount > 0) {
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.FreeScore_Info);
        }
        if (Global.Instance.m_UI_Hall != null) {
            Global.Instance.m_UI_Hall.InitUserInfo();
        }
        string str = "金币 = " + cmd.dwScore + " 元宝 = " + Player.Instance.m_RmbNum + " 奖券 = " + cmd.dwLottery + " 房卡=" + Player.Instance.currency[CurrencyType.RoomCard];
        DRAVOLIN.Debug.Log(str);
        Global.Instance.NetworkManager.Close();
    }
    /// <summary>
    /// Saves the sign count and flag to the file and Player, marks sign info as received for
    /// ShowSignTwo, and moves the login chain on.
    /// </summary>
    private void OnLogon_SignInfo(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_UserSignInfoResult cmdInfo = new CMD_GP_UserSignInfoResult();
        cmdInfo.dwSignCount = buf.ReadInt();
        cmdInfo.bCanSign = buf.ReadInt();

        //本地存储签到信息
        UpdateFile(MsgType.SignIndex, cmdInfo.dwSignCount.ToString());
        UpdateFile(MsgType.Sign, cmdInfo.bCanSign.ToString());

        Player.Instance.m_bSigned = cmdInfo.bCanSign;
        // Sign counts cycle through 5 slots; for example, 7 gives index 2.
        Player.Instance.m_SignIndex = cmdInfo.dwSignCount >= 5 ? cmdInfo.dwSignCount % 5 : cmdInfo.dwSignCount;

        m_IsShowSing[0] = true;
        ShowSignTwo();

        DRAVOLIN.Debug.Log("签到索引 = " + cmdInfo.dwSignCount + " 是否签到 = " + cmdInfo.bCanSign);
        RoomResolveData.Instance.RecordMsg("签到索引 = " + Player.Instance.m_SignIndex + " 是否已签到 = " + Player.Instance.m_bSigned);
        NextConnect();
    }
    private void OnLogon_SignOP(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_UserSignOpResult cmd = new CMD_GP_UserSignOpResult();
        cmd.dwSignScore = buf.ReadInt();
        cmd.dwRealScore = buf.ReadInt();
        // A positive real score means the sign-in paid out. The reply carries the new total, which
        // replaces lUserScore.
        if (cmd.dwRealScore > 0) {
            Player.Instance.lUserScore = cmd.dwRealScore;
            Global.Instance.Dialog.ShowSignEffect(cmd.dwSignScore);
            Global.Instance.Umeng.Bonus(cmd.dwSignScore, 2);
            Player.Instance.m_SignIndex++;
            Global.Instance.m_UI_Hall.m_Main.ShwoGoldEffect(ShopType.Gold);
        }
        UpdateFile(MsgType.Sign, "1");
        Global.Instance.m_UI_Hall.InitUserInfo();
        bDayFirstLogin = 0;
        Global.Instance.Dialog.UpdateDaySign();
        Global.Instance.m_UI_Hall.m_Main.ShwoGoldEffect(ShopType.Gold);
        // The logged difference is total minus the bonus, which is the score held before signing.
        DRAVOLIN.Debug.Log("原有金币 = " + cmd.dwRealScore + " 签到金币 = " + (cmd.dwRealScore - cmd.dwSignScore));
        RoomResolveData.Instance.RecordMsg("原有金币 = " + cmd.dwRealScore + " 签到金币 = " + (cmd.dwRealScore - cmd.dwSignScore));

        // If the login chain has finished, the connection is closed. Otherwise the chain restarts
        // from Sign_Info, which next sends the all-room request.
        if (m_CurNetType == NetDetailType.Login) {
            Global.Instance.NetworkManager.Close();
        } else {
            m_CurNetType = NetDetailType.Sign_Info;
            NextConnect();
        }
    }
    /// <summary>
    /// Stores the remaining relief count. If the player is still short, a dialog offers the claim,
    /// and confirming it sends the 509 request. The chain then moves on.
    /// </summary>
    private void OnLogon_FreeScoreInfo(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        Player.Instance.m_LowScoreCount = buf.ReadInt();
        if (Player.Instance.lUserScore + Player.Instance.lUserBank < m_LowGold && Player.Instance.m_LowScoreCount > 0) {
            string str = "当前还可免费领取" + Player.Instance.m_LowScoreCount + "次";
            Global.Instance.Dialog.ShowOne(str, ClickGetFreeScore);
        }
        DRAVOLIN.Debug.Log("当前低保次数 = " + Player.Instance.m_LowScoreCount);
        NextConnect();
    }
    /// <summary>
    /// A positive amount is added to the score with a gold effect; zero or less shows the server's
    /// message.
    /// </summary>
    private void OnLogon_FreeScoreOP(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_UserFreeScoreOpResult cmd = new CMD_GP_UserFreeScoreOpResult();
        cmd.dwFreeMoney = buf.ReadInt();
        cmd.szErrorDescribe = buf.ReadString(128);
        if (cmd.dwFreeMoney > 0) {
            Player.Instance.lUserScore += cmd.dwFreeMoney;
            Global.Instance.m_UI_Hall.InitUserInfo();
            Global.Instance.m_UI_Hall.m_Main.ShwoGoldEffect(ShopType.Gold);
            Global.Instance.Umeng.Bonus(cmd.dwFreeMoney, 3);
        } else {
            Global.Instance.Dialog.ShowOne(cmd.szErrorDescribe, null);
        }
        DRAVOLIN.Debug.Log("低保领取金币 = " + cmd.dwFreeMoney);
        Global.Instance.NetworkManager.Close();
    }
    /// <summary>
    /// The record count is bufferSize / 152 with integer division, so 304 bytes give 2 tasks and a
    /// leftover partial record is ignored. Tasks are appended to m_TaskList.
    /// </summary>
    private void OnLogon_DailyTaskInfo(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_UserDailyTaskInfoResult cmd;
        int aSize = bufferSize / 152;
        for (int count = 0; count < aSize; count++) {
            cmd = new CMD_GP_UserDailyTaskInfoResult();
            cmd.dwTaskID = buf.ReadInt();
            cmd.dwGiftType = buf.ReadInt();
            cmd.dwGiftValue = buf.ReadInt();
            cmd.dwTaskStatus = buf.ReadInt();
            cmd.dwCurrentCount = buf.ReadInt();
            cmd.dwTotalCount = buf.ReadInt();
            cmd.dwTaskType = buf.ReadInt();
            cmd.szTaskContent = buf.ReadString(128); 
            Player.Instance.m_TaskList.Add(cmd);
        }
        DRAVOLIN.Debug.Log("每日任务查询 = " + aSize);
    }
    /// <summary>
    /// Reads the last batch the same way, then opens the task list and closes the connection.
    /// </summary>
    private void OnLogon_DailyTaskInfoFinish(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_UserDailyTaskInfoResult cmd;
        int aSize = bufferSize / 152;
        for (int count = 0; count < aSize; count++) {
            cmd = new CMD_GP_UserDailyTaskInfoResult();
            cmd.dwTaskID = buf.ReadInt();
            cmd.dwGiftType = buf.ReadInt();
            cmd.dwGiftValue = buf.ReadInt();
            cmd.dwTaskStatus = buf.ReadInt();
            cmd.dwCurrentCount = buf.ReadInt();
            cmd.dwTotalCount = buf.ReadInt();
            cmd.dwTaskType = buf.ReadInt();
            cmd.szTaskContent = buf.ReadString(128); 
            Player.Instance.m_TaskList.Add(cmd);
        }
        m_ReTask = 0;
        Global.Instance.m_UI_Hall.OpenTaskList();
        Global.Instance.NetworkManager.Close();
    }
    /// <summary>
    /// On success the reward goes to gold (1), lottery (2) or ingots (3), and the effect uses the
    /// matching icon. The current task is set to state 2. On failure the server's message is shown.
    /// </summary>
    private void OnLogon_DailyTaskOP(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_UserDailyTaskInfoOpResult cmd = new CMD_GP_UserDailyTaskInfoOpResult();
        cmd.dwResult = buf.ReadInt();
        cmd.dwTaskValue = buf.ReadInt();
        cmd.dwGiftType = buf.ReadInt();
        cmd.szErrorDescribe = buf.ReadString(128);
        if (cmd.dwResult > 0) {
            ProduceIconType pType = ProduceIconType.jingbi;
            if (cmd.dwGiftType == 1/*gold*/) {
                Player.Instance.lUserScore += cmd.dwTaskValue;
                pType = ProduceIconType.jingbi;
            } else if (cmd.dwGiftType == 2/*award*/) {
                Player.Instance.m_ExchangeNum += cmd.dwTaskValue;
                pType = ProduceIconType.jiangbei;
            } else if (cmd.dwGiftType == 3/*rmb*/) {
                Player.Instance.m_RmbNum += cmd.dwTaskValue;
                pType = ProduceIconType.yuanbao;
            }
            ShowReward(Global.Instance.m_UI_Hall.transform, pType, cmd.dwTaskValue);
            Global.Instance.m_UI_Hall.InitUserInfo();
            Player.Instance.ResetTaskState(Player.Instance.m_CurTaskId, 2);
        } else {
            Global.Instance.Dialog.ShowOne(cmd.szErrorDescribe, null);
        }
        Global.Instance.m_UI_Hall.UpdateTaskList();
        DRAVOLIN.Debug.Log("每日任务领取结果 = " + cmd.dwResult + " 增加金币 = " + cmd.dwTaskValue);
        Global.Instance.NetworkManager.Close();
    }
    /// <summary>
    /// Each message record is 562 bytes: three ints (12), a 50-byte title and a 500-byte body. For
    /// example, 1124 bytes hold 2 messages.
    /// </summary>
    private void OnLogon_ReturnUserMsgInfo(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        DBR_GP_UserMsgInfoResult cmd;
        int aSize = bufferSize / 562;
        for (int count = 0; count < aSize; count++) {
            cmd = new DBR_GP_UserMsgInfoResult();
            cmd.dwID = buf.ReadInt();
            cmd.dwType = buf.ReadInt();
            cmd.dwStatus = buf.ReadInt();
            cmd.szTitle = buf.ReadString(50);
            cmd.szMsg = buf.ReadString(500);

            Player.Instance.m_UserMsgList.Add(cmd);
        }
    }
    /// <summary>
    /// After the final batch, the notice icon reflects whether any message is unread, and the login
    /// chain moves on.
    /// </summary>
    private void OnLogon_UserMsgInfoFinish(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        DBR_GP_UserMsgInfoResult cmd;
        int aSize = bufferSize / 562;
        for (int count = 0; count < aSize; count++) {
            cmd = new DBR_GP_UserMsgInfoResult();
            cmd.dwID = buf.ReadInt();
            cmd.dwType = buf.ReadInt();
            cmd.dwStatus = buf.ReadInt();
            cmd.szTitle = buf.ReadString(50);
            cmd.szMsg = buf.ReadString(500);

            Player.Instance.m_UserMsgList.Add(cmd);
        }
        bool isUnRread = Player.Instance.IsHaveUnReadMsg();
        if (Global.Instance.m_UI_Hall != null) {
            Global.Instance.m_UI_Hall.UpdateNoticeImage(isUnRread);
        }
        NextConnect();
        DRAVOLIN.Debug.Log("个人信息查询完成");
    }
    /// <summary>
    /// dwReturn 0 means success. The added score is applied, the new ingot total replaces the old
    /// one, and a raised VIP level marks its gift as not yet taken.
    /// </summary>
    private void OnLogon_BuyScore(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GR_UserBuyScore cmdBuyScore = new CMD_GR_UserBuyScore();
        cmdBuyScore.dwReturn = buf.ReadInt();
        cmdBuyScore.dwScore = buf.ReadInt();
        cmdBuyScore.dwIngot = buf.ReadInt();
        cmdBuyScore.dwNewVip = buf.ReadInt();
        cmdBuyScore.dwNewVipValue = buf.ReadInt();
        cmdBuyScore.szErrorDescribe = buf.ReadString(128);
        if (cmdBuyScore.dwReturn == 0) {
            int oldLev = Player.Instance.VIP_Level;
            // Ingots after minus before. For example, 80 after and 100 before give -20, and that
            // value is reported with the purchase.
            int cost = cmdBuyScore.dwIngot - Player.Instance.m_RmbNum;
            Player.Instance.lUserScore += cmdBuyScore.dwScore;
            Player.Instance.m_RmbNum = cmdBuyScore.dwIngot;
            Player.Instance.VIP_Level = cmdBuyScore.dwNewVip;
            Player.Instance.VIP_Value = cmdBuyScore.dwNewVipValue;
            Global.Instance.m_UI_Hall.PlayGoldEffect();
            if (Player.Instance.VIP_Level > oldLev) {
                Player.Instance.SetVipGet(Player.Instance.VIP_Level, false);
            }
            Global.Instance.Umeng.Buy("金币", cmdBuyScore.dwScore, cost);
        } else {
            Global.Instance.Dialog.ShowOne(cmdBuyScore.szErrorDescribe, null);
        }
        DRAVOLIN.Debug.Log("增加金币 = " + cmdBuyScore.dwScore + " 当前元宝 = " + cmdBuyScore.dwIngot + " VIP等级 = " + cmdBuyScore.dwNewVip + " VIP成长值 = " + cmdBuyScore.dwNewVipValue);
        Global.Instance.NetworkManager.Close();
    }
    /// <summary>
    /// The lottery total is replaced, any bonus score is added, and the change is reported. The
    /// subscriber event and the server's message run on both success and failure.
    /// </summary>
    private void OnLogon_ExchangeGoods(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GR_UserExChangeGoods cmdExChange = new CMD_GR_UserExChangeGoods();
        cmdExChange.dwReturn = buf.ReadInt();
        cmdExChange.dwLottery = buf.ReadInt();
        cmdExChange.dwPayLottery = buf.ReadInt();
        cmdExChange.szGoodsName = buf.ReadString(30);
        cmdExChange.szDateTime = buf.ReadString(20);
        cmdExChange.szErrorDescribe = buf.ReadString(128);
        // Two padding bytes come before the bonus score.
        buf.ReadShort();
        cmdExChange.dwAddScore = buf.ReadInt();
        if (cmdExChange.dwReturn == 0) {
            // New minus old lottery, negative when spent. For example, 1000 - 1500 = -500 is
            // reported together with -500 / 100 = -5.
            int losJP = cmdExChange.dwLottery - Player.Instance.m_ExchangeNum;
            Player.Instance.m_ExchangeNum = cmdExChange.dwLottery;
            if (cmdExChange.dwAddScore > 0) {
                Player.Instance.lUserScore += cmdExChange.dwAddScore;
                Global.Instance.m_UI_Hall.m_Main.ShwoGoldEffect(ShopType.Gold);
            }
            Global.Instance.m_UI_Hall.InitUserInfo();
            Global.Instance.Umeng.Use("奖杯", losJP, losJP / 100);
        }
        if (ReceiveExChangeGoods != null) {
            ReceiveExChangeGoods(cmdExChange);
        }
        Global.Instance.Dialog.ShowOne(cmdExChange.szErrorDescribe, null);
        DRAVOLIN.Debug.Log(" 当前奖券 = " + cmdExChange.dwLottery);
        Global.Instance.NetworkManager.Close();
    }

    /// <summary>
    /// A positive score is added and shown as the daily VIP gold; zero or less shows the server's
    /// message.
    /// </summary>
    private void OnLogon_VIPGetScore(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_ReturnVipScore cmd = new CMD_GP_ReturnVipScore();
        cmd.dwScore = buf.ReadInt();
        cmd.szErrorDescribe = buf.ReadString(128);
        DRAVOLIN.Debug.Log("Vip金币领取 = " + cmd.dwScore + "  :" + cmd.szErrorDescribe);
        if (cmd.dwScore > 0) {
            Player.Instance.lUserScore += cmd.dwScore;
            Global.Instance.m_UI_Hall.Receive_VipSign(cmd.dwScore);
            Global.Instance.m_UI_Hall.InitUserInfo();
        } else {
            Global.Instance.Dialog.ShowOne(cmd.szErrorDescribe, null);
        }
    }
    /// <summary>
    /// On success, horns and card time are added, and the card timer restarts when time was
    /// granted.
    /// </summary>
    private void OnLogon_VIPGetPackage(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GR_GetVipPackage cmd = new CMD_GR_GetVipPackage();
        cmd.dwReturn = buf.ReadInt();
        cmd.dwHornCount = buf.ReadInt();
        cmd.dwCalCardTimes = buf.ReadInt();
        cmd.szDescribeInfo = buf.ReadString(128);

        DRAVOLIN.Debug.Log("dwHornCount = " + cmd.dwHornCount + "  :" + cmd.szDescribeInfo);
        if (cmd.dwReturn == 0) {
            Player.Instance.lHornCount += cmd.dwHornCount;
            Player.Instance.CalCardTime += cmd.dwCalCardTimes;
            if (cmd.dwCalCardTimes > 0) {
                ReCalCardTime();
            }
            Global.Instance.m_UI_Hall.Receive_VipGift(cmd);
            Global.Instance.m_UI_Hall.InitUserInfo();
        } else {
            Global.Instance.Dialog.ShowOne(cmd.szDescribeInfo, null);
        }
    }
    /// <summary>
    /// 获取游戏道具列表
    /// </summary>
    private void OnLogon_GetGameProps(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        // Each prop record is 72 bytes: four shorts (8, one of them padding), three ints (12), a
        // 50-byte name and 2 padding bytes.
        DBR_GR_GameProps cmd;

        int aSize = bufferSize / 72;
        for (int count = 0; count < aSize; count++) {
            cmd = new DBR_GR_GameProps();
            cmd.wID = buf.ReadShort();
            cmd.wPropsID = buf.ReadShort();
            cmd.dwPrizeType = buf.ReadShort();
            buf.ReadShort();
            cmd.dwPropsPrize = buf.ReadInt();
            cmd.dwPropsCount = buf.ReadInt();
            cmd.dwPropsTimes = buf.ReadInt();
            cmd.szPropsName = buf.ReadString(50);
            buf.ReadShort();
            GamePropList.Add(cmd);
        }
        NextConnect();
        Global.Instance.NetworkManager.Close();
    }
    /// <summary>
    /// A nonzero dwReturn shows the error, and for props 4 to 6 closing it opens the shop. On
    /// success the price of the matching GamePropList entry is taken from the ingots, and the
    /// server's totals replace the horn, VIP and card-time values.
    /// </summary>
    private void OnLogon_BuyGameProps(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GR_BuyGameProps cmd = new CMD_GR_BuyGameProps();
        cmd.dwReturn = buf.ReadInt();
        cmd.dwNewVip = buf.ReadInt();
        cmd.dwNewVipValue = buf.ReadInt();
        cmd.dwNewHorCount = buf.ReadInt();
        cmd.dwNewCalCardOverTime = buf.ReadInt();
        cmd.dwVipOverTimes = buf.ReadInt();
        cmd.szDescribeInfo = buf.ReadString(128);
        if (cmd.dwReturn != 0) {
            if (Instance.CurPropID >= 4 && Instance.CurPropID <= 6 && Global.Instance.m_UI_Hall != null)
            {
                Global.Instance.Dialog.ShowOne(cmd.szDescribeInfo, Global.Instance.m_UI_Hall.m_Main.GotoShop);
            }
            else
            {
                Global.Instance.Dialog.ShowOne(cmd.szDescribeInfo, null);
            }
        } else {
            // The price comes from the catalogue entry whose wID equals CurPropID. If none
            // matches, the ingots are left as they are.
            List<DBR_GR_GameProps> iL = Instance.GamePropList;
            for (int i = 0; i < iL.Count; i++)
            {
                if (iL[i].wID == Instance.CurPropID)
                {
                    Player.Instance.m_RmbNum -= iL[i].dwPropsPrize;
                    break;
                }
            }
            int oldLev = Player.Instance.VIP_Level;
            Player.Instance.lHornCount = cmd.dwNewHorCount;
            Player.Instance.VIP_Level = cmd.dwNewVip;
            Player.Instance.CalCardTime = cmd.dwNewCalCardOverTime;
            Player.Instance.VIP_ResidueTime = cmd.dwVipOverTimes;
            Player.Instance.VIP_Value = cmd.dwNewVipValue;
            Global.Instance.m_UI_Hall.InitUserInfo();

            if (Instance.CurPropID >= 4 && Instance.CurPropID <= 6)
            {
                Global.Instance.Dialog.ShowOne(cmd.szDescribeInfo);
            }
            else
            {
                Global.Instance.m_UI_Hall.ShowNotice(cmd.szDescribeInfo);
            }

            if (Player.Instance.VIP_Level > oldLev) {
                Player.Instance.SetVipGet(Player.Instance.VIP_Level, false);
            }
            // These three prop IDs restart the card-time countdown from the new CalCardTime.
            if (Instance.CurPropID == 7 || Instance.CurPropID == 78 || Instance.CurPropID == 97) {
                ReCalCardTime();
            }
            DRAVOLIN.Debug.Log("喇叭个数 = " + cmd.dwNewHorCount + " VIP等级 = " + cmd.dwNewVip +
                " VIP成长值 = " + cmd.dwNewVipValue + " VIP剩余时间 = " + cmd.dwVipOverTimes +
                " 记牌器时间 = " + (cmd.dwNewCalCardOverTime / 60 / 60 / 24));
        }
        DRAVOLIN.Debug.Log("成功购买道具：" + (cmd.dwReturn == 0) + ", Error: " + cmd.szDescribeInfo + "\n");

    }
    private void OnLogon_ExchangeRecords(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GR_ExChangeGoodsRecord cmd;

        // Exchange records are 56 bytes each (int, 30, 20, 2 padding bytes).
        int aSize = bufferSize / 56;
        for (int count = 0; count < aSize; count++) {
            cmd = new CMD_GR_ExChangeGoodsRecord();

            cmd.dwPayLottery = buf.ReadInt();
            cmd.szGoodsName = buf.ReadString(30);
            cmd.szDateTime = buf.ReadString(20);
            buf.ReadShort();
            Player.Instance.m_ChangeRecordList.Add(cmd);
        }
    }
    /// <summary>
    /// Reads the last batch; the two ReadByte calls skip the same two padding bytes. It then raises
    /// ReflashChangeRecordEvent, moves the chain on and closes the connection.
    /// </summary>
    private void OnLogon_ExchangeRecordsFinish(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GR_ExChangeGoodsRecord cmd;
        int aSize = bufferSize / 56;
        for (int count = 0; count < aSize; count++) {
            cmd = new CMD_GR_ExChangeGoodsRecord();
            cmd.dwPayLottery = buf.ReadInt();
            cmd.szGoodsName = buf.ReadString(30);
            cmd.szDateTime = buf.ReadString(20);
            buf.ReadByte();
            buf.ReadByte();
            Player.Instance.m_ChangeRecordList.Add(cmd);
        }
        if (Player.Instance.ReflashChangeRecordEvent != null) {
            Player.Instance.ReflashChangeRecordEvent();
        } else {
            DRAVOLIN.Debug.Log("ReflashChangeRecordEvent is null !!!!!! \n");
        }
        NextConnect();
        DRAVOLIN.Debug.Log("兑换完成查询完成");
        Global.Instance.NetworkManager.Close();

    }

    /// <summary>
    /// 返回手气卡结果
    /// </summary>
    private void OnLogon_GetLuckyPrize(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        // The paid score and ingots are subtracted and every prize amount is added onto the
        // current totals before LuckyPrizeEvent fires.
        CMD_GR_ReturnLuckyPrize result = new CMD_GR_ReturnLuckyPrize();
        result.dwReturn = buf.ReadInt();
        result.dwPayScore = buf.ReadInt();
        result.dwPayIngot = buf.ReadInt();
        result.dwType = buf.ReadInt();
        result.dwLuckyID = buf.ReadInt();
        result.dwScore = buf.ReadInt();
        result.dwLottery = buf.ReadInt();
        result.dwHornCount = buf.ReadInt();
        result.dwCalCardTime = buf.ReadInt();
        result.dwVipValue = buf.ReadInt();
        result.szErrorDescribe = buf.ReadString(128);

        // The amounts are applied whatever dwReturn holds. A failed draw is expected to report
        // zeros.
        Player.Instance.lUserScore -= result.dwPayScore;
        Player.Instance.m_RmbNum -= result.dwPayIngot;
        Player.Instance.lUserScore += result.dwScore;
        Player.Instance.m_ExchangeNum += result.dwLottery;
        Player.Instance.lHornCount += result.dwHornCount;
        Player.Instance.CalCardTime += result.dwCalCardTime;
        Player.Instance.VIP_Value += result.dwVipValue;
        DRAVOLIN.Debug.Log(" result.dwHornCount = " + result.dwHornCount
            + " result.dwVipValue = " + result.dwVipValue
            + " result.dwCalCardTime = " + result.dwCalCardTime
            + " result.dwLottery = " + result.dwLottery);
        if (result.dwCalCardTime > 0) {
            ReCalCardTime();
        }
        if (LuckyPrizeEvent != null) {
            LuckyPrizeEvent(result);
        }
        Global.Instance.NetworkManager.Close();
    }
    private void OnLogon_UserHornCount(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        int count = buf.ReadInt();
        Player.Instance.lHornCount = count;
    }
    private void OnLogon_RecommondError(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        string errMsg = buf.ReadString(128);
        Global.Instance.Dialog.ShowOne(errMsg);
    }
    /// <summary>
    /// 领取推广值
    /// </summary>
    private void OnLogon_AdditionInfo(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        // Compares the server's totals with Player's and applies only the first one that grew,
        // checked in the order score, lottery, ingots, horns, card time, VIP time. It then shows a
        // reward of that kind.
        CMD_GR_AdditionInfo result = new CMD_GR_AdditionInfo();
        result.dwIngot = buf.ReadInt();
        result.dwLottery = buf.ReadInt();
        result.dwVipOverTimes = buf.ReadInt();
        result.dwVipValue = buf.ReadInt();
        result.dwVip = buf.ReadInt();
        result.dwHornCount = buf.ReadInt();
        result.dwCalCardOVerTime = buf.ReadInt();
        result.dwScore = buf.ReadInt();

        int showCount = 0;
        ProduceIconType type = ProduceIconType.jingbi;
        // For example, a server score of 1200 against 1000 held sets the score to 1200 and shows a
        // gold reward of 200, and the later fields are not checked.
        if (result.dwScore > Player.Instance.lUserScore) {
            showCount = result.dwScore - Player.Instance.lUserScore;
            Player.Instance.lUserScore = result.dwScore;
            type = ProduceIconType.jingbi;
            Global.Instance.m_UI_Hall.InitUserInfo();
        } else if (result.dwLottery > Player.Instance.m_ExchangeNum) {
            showCount = result.dwLottery - Player.Instance.m_ExchangeNum;
            Player.Instance.m_ExchangeNum = result.dwLottery;
            type = ProduceIconType.jiangbei;
            Global.Instance.m_UI_Hall.InitUserInfo();
        } else if (result.dwIngot > Player.Instance.m_RmbNum) {
            showCount = result.dwIngot - Player.Instance.m_RmbNum;
            Player.Instance.m_RmbNum = result.dwIngot;
            type = ProduceIconType.yuanbao;
            Global.Instance.m_UI_Hall.InitUserInfo();
        } else if (result.dwHornCount > Player.Instance.lHornCount) {
            showCount = result.dwHornCount - Player.Instance.lHornCount;
            Player.Instance.lHornCount = result.dwHornCount;
            type = ProduceIconType.xiaolaba;
        } else if (result.dwCalCardOVerTime > Player.Instance.CalCardTime) {
            Player.Instance.CalCardTime = result.dwCalCardOVerTime;
            // The card reward icon depends on m_RecommondScore: above 450 it shows jipaiqi with 7,
            // otherwise jipaiqi_7h with 1.
            if (Player.Instance.m_RecommondScore > 450) {
                showCount = 7;
                type = ProduceIconType.jipaiqi;
            } else {
                showCount = 1;
                type = ProduceIconType.jipaiqi_7h;
            }
            ReCalCardTime();
        } else if (result.dwVipOverTimes > Player.Instance.VIP_ResidueTime) {
            showCount = 1;
            Player.Instance.VIP_ResidueTime = result.dwVipOverTimes;
            Player.Instance.VIP_Level = result.dwVip;
            Player.Instance.VIP_Value = result.dwVipValue;
            type = ProduceIconType.vip_30;
        }
        Global.Instance.Dialog.ReceiveRecommonGet();
        if (showCount > 0) {
            ShowReward(Global.Instance.Dialog.parent_normal, type, showCount);
        }
    }

    private void OnServerLst_LstType(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
    }
    /// <summary>
    /// 游戏列表
    /// </summary>
    private void OnServerLst_LstKind(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        // Each kind record is 80 bytes: four shorts (one padding), two ints and two 32-byte names.
        // For example, 240 bytes hold 3 kinds.
        int aSize = bufferSize / 80;
        for (int count = 0; count < aSize; count++) {
            tagGameKind result = new tagGameKind();

            result.wSortID = buf.ReadShort();
            result.wTypeID = buf.ReadShort();
            result.wKindID = buf.ReadShort();
            buf.ReadShort();
            result.dwMaxVersion = buf.ReadInt();
            result.dwOnLineCount = buf.ReadInt();
            result.szKindName = buf.ReadString(32);
            result.szProcessName = buf.ReadString(32);
            // Only kinds listed in Define.m_HallSceneList go into m_GameList. That list sizes
            // Send_AllRoom's request and the completion check for the room lists.
            if (Define.m_HallSceneList.IndexOf((int)result.wKindID) >= 0) {
                Player.Instance.m_GameList.Add(result);
            }
        }
    }
    private void OnServerLst_LstStation(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
    }
    /// <summary>
    /// 房间列表
    /// </summary>
    private void OnServerLst_LstServer(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        // Each room record is 200 bytes: six shorts (one padding), two ints, a 32-byte name, three
        // ints, a 100-byte info string, a 32-byte URI, the room type byte and 3 padding bytes.
        int aSize = bufferSize / 200;
        int kindID = 0;
        List<tagGameServer> reserve = new List<tagGameServer>();
        for (int count = 0; count < aSize; count++) {
            tagGameServer result = new tagGameServer();

            result.wSortID = buf.ReadShort();
            result.wKindID = buf.ReadShort();
            result.wServerID = buf.ReadShort();
            result.wStationID = buf.ReadShort();
            result.wServerPort = buf.ReadShort();
            buf.ReadShort();
            result.dwServerAddr = buf.ReadInt();
            result.dwOnLineCount = buf.ReadInt();

            result.szServerName = buf.ReadString(32);
            result.dwCncServerAddr = buf.ReadInt();
            result.dwMaxOnLineAccount = buf.ReadInt();
            result.dwServerType = buf.ReadInt();
            result.szOrtherInfo = buf.ReadString(100);
            result.szUri = buf.ReadString(32);
            result.cbRoomType = buf.ReadByte();
            byte skip = buf.ReadByte();
            skip = buf.ReadByte();
            skip = buf.ReadByte();
            reserve.Add(result);
            // The kind ID comes from the last record, so one packet is filed as a single kind. An
            // empty packet files it under kind 0.
            kindID = result.wKindID;
            DRAVOLIN.Debug.Log(result.szUri);
        }
        Player.Instance.AddRoomList(kindID, reserve);

        DRAVOLIN.Debug.Log("id = " + kindID + " num = " + aSize + "  m_RoomList.Count = "
            + Player.Instance.m_RoomList.Count + "m_GameList.Count" + Player.Instance.m_GameList.Count);
        // The chain moves on only once m_RoomList has as many entries as m_GameList. For example,
        // with 3 kinds it advances after the third kind's packet.
        if (Player.Instance.m_RoomList.Count == Player.Instance.m_GameList.Count) {
            NextConnect();
        }
        if (Global.Instance.m_UI_Hall != null) {
            Global.Instance.m_UI_Hall.UpdateLineNum();
        }
        if (RequestRoomList != null) {
            RequestRoomList();
        }
    }
    private void OnServerLst_LstFinish(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        bShowBtn = buf.ReadByte();
        DRAVOLIN.Debug.Log("是否显示按钮 = " + bShowBtn);
    }
    private void OnServerLst_LstConfig(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
    }
    private void OnServerLst_LstProcess(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
    }
    /// <summary>
    /// A show flag and start byte, two padding bytes, then the peak duration in seconds. The start
    /// and duration go to Player.
    /// </summary>
    private void OnServerLst_LstCount(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_CountConfig countConfig = new CMD_GP_CountConfig();
        countConfig.bShowCount = buf.ReadByte();
        countConfig.bStartTime = buf.ReadByte();
        buf.ReadShort();
        countConfig.dwTimes = buf.ReadInt();
        Player.Instance.m_RoomStartTime = countConfig.bStartTime;
        Player.Instance.m_RoomContinueTime = countConfig.dwTimes;
        DRAVOLIN.Debug.Log("是否显示当前在线人数 = " + countConfig.bShowCount + "  房间高峰起始时间 " + countConfig.bStartTime + "  房间高峰持续时间(秒) " + countConfig.dwTimes);
    }
    /// <summary>
    /// Reads the version struct from the raw buffer after the header. A newer version stores the
    /// offered version, which stops OnLogon_Finish from entering the hall.
    /// </summary>
    private void OnSystem_Version(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        object recvValue = Util.NewBytesToStruct(buffer, typeof(CMD_GP_Version), Define.HeadCmdSize);
        if (recvValue == null) {
            return;
        }
        CMD_GP_Version cmdVer = (CMD_GP_Version)recvValue;

        DRAVOLIN.Debug.Log("<color=red>【log】登录不了，为什么？   </color>" + cmdVer.bAllowConnect);
        if (cmdVer.bNewVersion > 0) {
            m_NewVersion = cmdVer.dwUpdateVersion;
            // When connecting is not allowed, the connection is closed and the choices are update
            // or quit. Otherwise they are update or continue into the hall through onGoonGame.
            if (cmdVer.bAllowConnect == 0) //强制更新
            {
                Global.Instance.NetworkManager.Close();
                FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OKCancel, BeforeLoad.Instance.Chinese.m_haveUpdatedVersion,
                   VersionUpdate, ExitGame);
            } else {
                FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OKCancel, BeforeLoad.Instance.Chinese.m_haveUpdatedSVersion,
                   VersionUpdate, onGoonGame);
            }
        }
    }








    #region 进入房间功能

    /// <summary>
    /// Builds the room-code search under main 1, sub 602. The reply under the same code goes to
    /// OnLogon_SearchRoomCode.
    /// </summary>
    public void SendSearchRoomCodeInfo(int nRoomCode) {
        CMD_GP_SearchRoomCode roomCMD = new CMD_GP_SearchRoomCode() {
            dwRoomCode = nRoomCode
        };
        roomCMD.Init(1, 602);
    }

    /// <summary> 接收搜索结果 </summary>
    private void OnLogon_SearchRoomCode(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        // Hides the loading dialog and passes kind, server, port and URI to the room-data event.
        CMD_GR_RoomCodeInfo roomCodeInfo = new CMD_GR_RoomCodeInfo(buf);
        Global.Instance.Dialog.Hide(DialogType.Loading);
        Player.Instance.personalRoomData._event.OnSeachRoomCodeInfoEvent(roomCodeInfo.dwKindID,
            roomCodeInfo.dwServerID, roomCodeInfo.dwRoomPort, roomCodeInfo.szLogonUri);
    }
    #endregion

    #region 好友房间相关

    /// <summary>
    /// The record list is started before any reply arrives, so the 603 and 604 batches append to an
    /// empty collection.
    /// </summary>
    public void SendGetFriendRoomRecord() {
        CMD_GP_FriendRoom_Record roomCMD = new CMD_GP_FriendRoom_Record() {
            dwUserID = Player.Instance.dwUserID,
        };
        roomCMD.Init(1, 603);
        Player.Instance.personalRoomData.BeginAddRoomRecord();
    }
    /// <summary>
    /// Each record is 300 bytes: seven ints (28), a 200-byte image string, a 50-byte name, a
    /// 20-byte time and 2 padding bytes. Trailing NULs are removed from the name and the time.
    /// </summary>
    private void ProcessAddFriendRoomRecord(int bufferSize, ref ByteBuffer buf) {
        DBR_GR_FriendRoomRecord cmd;
        int aSize = bufferSize / 300;
        for (int count = 0; count < aSize; count++) {
            cmd = new DBR_GR_FriendRoomRecord();
            cmd.dwRoomKind = buf.ReadInt();
            cmd.dwRoomTimes = buf.ReadInt();
            cmd.dwRoomIndex = buf.ReadInt();
            cmd.dwWinScore = buf.ReadInt();
            cmd.dwFaceID = buf.ReadInt();
            cmd.dwKindID = buf.ReadInt();
            cmd.dwExScore = buf.ReadInt();
            cmd.szHeadImg = buf.ReadString(200);
            cmd.szRoomName = buf.ReadString(50);
            cmd.szDateTime = buf.ReadString(20);
            buf.ReadByte();
            buf.ReadByte();
            cmd.szRoomName = cmd.szRoomName.TrimEnd('\0');
            cmd.szDateTime = cmd.szDateTime.Trim('\0');
            Player.Instance.personalRoomData.AddRoomRecord(cmd);
        }
    }

    private void OnLogon_FriendRoomRecordBegin(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        ProcessAddFriendRoomRecord(bufferSize, ref buf);
    }
    /// <summary>
    /// The last batch is added before the event fires, so listeners see the complete list.
    /// </summary>
    private void OnLogon_FriendRoomRecordEnd(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        ProcessAddFriendRoomRecord(bufferSize, ref buf);
        Player.Instance.personalRoomData._event.OnFriendRoomRecordGetedEvent();
    }

    /// <summary>
    /// The detail list is cleared before the request, so replies 605 and 606 rebuild it for this
    /// room index.
    /// </summary>
    public void SendGetRecordDetail(int nRoomIndex) {
        CMD_GP_FriendRoom_Win_Record roomCMD = new CMD_GP_FriendRoom_Win_Record() {
            dwUserID = Player.Instance.dwUserID,
            dwRoomIndex = nRoomIndex
        };
        roomCMD.Init(1, 605);
        Player.Instance.personalRoomData.ClearRoomRecordDetail();
    }
    private void ProcessAddFriendRoomRecordDetail(int bufferSize, ref ByteBuffer buf) {
        DBR_GR_FriendRoomRecordDetail cmd;
        // The record count is bufferSize / 260 with integer division, and each record is passed to
        // AddRoomRecordDetail.
        int aSize = bufferSize / 260;
        for (int count = 0; count < aSize; count++) {
            cmd = new DBR_GR_FriendRoomRecordDetail();
            cmd.dwTotalScore = buf.ReadInt();
            cmd.dwWinScore = buf.ReadInt();
            cmd.dwFaceID = buf.ReadInt();
            cmd.dwUserID = buf.ReadInt();
            cmd.dwRoomTimes = buf.ReadInt();
            cmd.dwRoomKind = buf.ReadInt();
            cmd.dwRoomScore = buf.ReadInt();
            cmd.dwExScore = buf.ReadInt();
            cmd.szHeadImg = buf.ReadString(200);
            cmd.szNickName = buf.ReadString(32);
            Player.Instance.personalRoomData.AddRoomRecordDetail(cmd);
        }
    }

    private void OnLogon_FriendRoomRecordDetailBegin(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        ProcessAddFriendRoomRecordDetail(bufferSize, ref buf);
    }
    private void OnLogon_FriendRoomRecordDetailEnd(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        ProcessAddFriendRoomRecordDetail(bufferSize, ref buf);
        Player.Instance.personalRoomData._event.OnFriendRoomRecordDetailGetedEvent();
    }

    /// <summary>
    /// Begins the created-room list before sending 607, so the begin and end replies add to a fresh
    /// list.
    /// </summary>
    public void SendGetFriendRoomCreated() {
        Player.Instance.personalRoomData.BeginAddCreatedRoomRecord();
        CMD_GP_FriendRoom_Create_Record roomCMD = new CMD_GP_FriendRoom_Create_Record() {
            dwUserID = Player.Instance.dwUserID,
        };
        roomCMD.Init(1, 607);
    }
    private void OnLogon_FriendRoomCreatedRecordBegin(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        ProcessAddFriendRoomCreatedRecord(bufferSize, ref buf);
    }
    private void OnLogon_FriendRoomCreatedRecordEnd(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        ProcessAddFriendRoomCreatedRecord(bufferSize, ref buf);
        Player.Instance.personalRoomData._event.OnFriendRoomCreatedRecordGetedEvent();
    }
    private void ProcessAddFriendRoomCreatedRecord(int bufferSize, ref ByteBuffer buf) {
        DBR_GR_FriendRoomCreateRecord cmd;
        // Each created-room record is 24 + 1 + 212 + 3 = 240 bytes.
        int aSize = bufferSize / 240;
        for (int count = 0; count < aSize; count++) {
            cmd = new DBR_GR_FriendRoomCreateRecord();
            cmd.dwRoomCode = buf.ReadInt();
            cmd.dwRoomKind = buf.ReadInt();
            cmd.dwRoomTimes = buf.ReadInt();
            cmd.dwRoomPort = buf.ReadInt();
            cmd.dwRoomType = buf.ReadInt();
            cmd.dwKindID = buf.ReadInt();
            cmd.cbAgree = buf.ReadByte();
            cmd.szCreatedTime = buf.ReadString(20);
            cmd.szKindName = buf.ReadString(32);
            cmd.szOwnerName = buf.ReadString(32);
            cmd.szLogonUri = buf.ReadString(128);
            buf.ReadByte();
            buf.ReadByte();
            buf.ReadByte();
            Player.Instance.personalRoomData.AddCreatedRoomRecord(cmd);
        }
    }
    /// <summary>
    /// Same flow as the created-room list, using 609 and the joined-room records.
    /// </summary>
    public void SendGetFriendRoomJoined() {
        Player.Instance.personalRoomData.BeginAddJoinedRoomRecord();
        CMD_GP_FriendRoom_Join_Record roomCMD = new CMD_GP_FriendRoom_Join_Record() {
            dwUserID = Player.Instance.dwUserID,
        };
        roomCMD.Init(1, 609);
    }
    private void OnLogon_FriendRoomJoinedRecordBegin(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        ProcessAddFriendRoomJoinedRecord(subID, ref buf, ref cmdhead, buffer, bufferSize);
    }
    private void OnLogon_FriendRoomJoinedRecordEnd(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        ProcessAddFriendRoomJoinedRecord(subID, ref buf, ref cmdhead, buffer, bufferSize);
        Player.Instance.personalRoomData._event.OnFriendRoomJoinedRecordGetedEvent();
    }
    /// <summary>
    /// Joined records use the same 240-byte layout as created records, with the join time in place
    /// of the creation time.
    /// </summary>
    private void ProcessAddFriendRoomJoinedRecord(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        DBR_GR_FriendRoomJoinRecord cmd;
        int aSize = bufferSize / 240;
        for (int count = 0; count < aSize; count++) {
            cmd = new DBR_GR_FriendRoomJoinRecord();
            cmd.dwRoomCode = buf.ReadInt();
            cmd.dwRoomKind = buf.ReadInt();
            cmd.dwRoomTimes = buf.ReadInt();
            cmd.dwRoomPort = buf.ReadInt();
            cmd.dwRoomType = buf.ReadInt();
            cmd.dwKindID = buf.ReadInt();
            cmd.cbAgree = buf.ReadByte();
            cmd.szJoinedTime = buf.ReadString(20);
            cmd.szKindName = buf.ReadString(32);
            cmd.szOwnerName = buf.ReadString(32);
            cmd.szLogonUri = buf.ReadString(128);
            buf.ReadByte();
            buf.ReadByte();
            buf.ReadByte();
            Player.Instance.personalRoomData.AddJoinedRoomRecord(cmd);
        }
    }
    #endregion

    #region 邀请好友房间功能

    /// <summary>
    /// Sends the share confirmation under 611 with only the user ID.
    /// </summary>
    public void SendSharePersonalSuccess() {
        CMD_GP_Share_Request roomCMD = new CMD_GP_Share_Request() {
            dwUserID = Player.Instance.dwUserID,
        };
        roomCMD.Init(1, 611);
    }
    /// <summary>
    /// On dwReturn 0, the shared flag is set and the room-card total is reset from the reply. The
    /// event is raised with the result code and card count in every case.
    /// </summary>
    private void OnLogon_UserSharePersonal(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize) {
        CMD_GP_Share_Result result = new CMD_GP_Share_Result(buf);
        if (result.dwReturn == 0) {
            Player.Instance.m_bGainCardByShared = true;
            Player.Instance.currency.ReSet(CurrencyType.RoomCard, result.dwRoomCard, true);
            DRAVOLIN.Debug.Log("<color=blue>获得房卡:" + Player.Instance.currency[CurrencyType.RoomCard] + "</color>");
        }
        Player.Instance.personalRoomData._event.OnSharePersonalResultEvent(result.dwReturn, result.dwRoomCard);
    }
    #endregion

    #endregion
}
