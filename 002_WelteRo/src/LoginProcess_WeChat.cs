/*
 * Implements the WeChat login flow for ILoginProcess. Authorized shows a waiting dialog and starts
 * the SDK login. The user-info handler stores the nickname, union id and avatar URL and then
 * starts the network login. Because Login simply calls Regist, every login sends a registration
 * command built from those stored values. WXRegistExtend builds the same command from a JSON
 * string with different keys instead. If a user-info request fails or is cancelled, the user can
 * either retry or return to the Login scene after local login data is wiped.
 */
using cn.sharesdk.unity3d;
using DRAVOLIN;
using evleren;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginProcess_WeChat : ILoginProcess
{
    /// <summary>
    /// Counts user-info attempts since the last success; once more than one attempt has failed, the
    /// raw result is added to the error text.
    /// </summary>
    private int _nAuthroizedFailedCount = 0;

    /// <summary>
    /// These three are filled only by a successful user-info callback and hold empty strings until
    /// then; Regist and GetFaceURL read them.
    /// </summary>
    private string _strNickName = string.Empty;
    private string _strUnionid = string.Empty;
    private string _strHeadImgUrl = string.Empty;

    public LoginChannel channel
    {
        get { return LoginChannel.WeChat; }
    }

    public void Authorized()
    {
        DRAVOLIN.Debug.Log("<color=cyan>LoginProcess_WeChat_Authorized</color>", null);
        if (Global.Instance.Dialog != null)
        {
            Global.Instance.Dialog.Show(DialogType.Waiting);
        }
        Global.Instance.IOS.OnYSDKLogin();
    }

    void _event__eventOnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // Incremented before the state check and reset on success, so the second failure in a row
        // leaves it at 2.
        _nAuthroizedFailedCount++;
        // The handler removes itself first, so each subscription receives exactly one callback.
        SingletonMonoBehaviour<ShareManager>.Instance._event._eventOnGetUserInfoResultHandler -= _event__eventOnGetUserInfoResultHandler;
        if (state == ResponseState.Success)
        {
            _nAuthroizedFailedCount = 0;
            // The casts expect string values under these keys. The network login starts only after
            // all three values are stored, because Regist reads them.
            _strNickName = (string)result["nickname"];
            _strUnionid = (string)result["unionid"];
            _strHeadImgUrl = (string)result["headimgurl"];
            Global.Instance.NetworkManager.Login(NetDetailType.Login);

            DRAVOLIN.Debug.Log("<color=cyan>LoginProcess_WeChat_GetSuccess:" + _strNickName + ":" + _strUnionid + ":" + _strHeadImgUrl + "</color>", null);
        }
        else if (state == ResponseState.Fail || state == ResponseState.Cancel)
        {
            Global.Instance.Dialog.Hide(DialogType.Waiting);
            // On the first failure the count is 1 and {0} is empty. On the second failure the
            // count is 2, and ":" followed by the encoded result is inserted.
            string strDesc = string.Format("获取用户信息失败,登录失败{0}！\n点击确定重新获取", _nAuthroizedFailedCount > 1 ? ":" + MiniJSON.jsonEncode(result) : string.Empty);
            FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OKCancel, strDesc,
                () => { 
                    Global.Instance.Dialog.Show(DialogType.Waiting);
                    Authorized();
                },
                () =>
                {
                    // Cancel resets the counter, clears all dialogs, sets the BeenLoaded
                    // preference to 0, deletes the saved login-name file, clears lobby data and
                    // reloads the Login scene.
                    _nAuthroizedFailedCount = 0;
                    Global.Instance.Dialog.ClearAllDialog();
                    PlayerPrefs.SetInt(Define.BeenLoaded, 0);
                    SimpleFileProcess.DeleteFile(Application.persistentDataPath + "/" + Define.LoginNameTXT);
                    LobbyResolveData.Instance.ClearResetData();
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
                }, null);
            DRAVOLIN.Debug.Log("<color=blue>[ToDo]获取用户信息失败:" + MiniJSON.jsonEncode(result) + "</color>:", null);
        }
    }

    public void Regist(ref LobbyResolveData.LoginMsg loginMsg)
    {
        CMD_GP_RegisterAccounts_WX pRegisterAccounts = new CMD_GP_RegisterAccounts_WX();
        pRegisterAccounts.wFaceID = (ushort)UnityEngine.Random.Range(0, 10);
        pRegisterAccounts.cbGender = (UnityEngine.Random.Range(0, 10) > 5) ? (byte)1 : (byte)0;
        pRegisterAccounts.dwPlazaVersion = 1572875;
        pRegisterAccounts.dwUiondID = 1002;
        pRegisterAccounts.szSpreader = RoomResolveData.Instance.Get4scalPassword(string.Empty, 32);
        // If no user-info callback has succeeded yet, _strNickName, _strUnionid and _strHeadImgUrl
        // are still empty strings at this point.
        pRegisterAccounts.szNickName = RoomResolveData.Instance.Get4scalPassword(LobbyResolveData.Instance.GetRandomName(_strNickName), 32);//注意是否是微信登陆
        pRegisterAccounts.szPassWord = RoomResolveData.Instance.Get4scalPassword(GlobalLobby.HashString(Guid.NewGuid().ToString("N")), 33);
        pRegisterAccounts.szAccounts = RoomResolveData.Instance.Get4scalPassword(LobbyResolveData.Instance.GetCurTime(), 32);
        pRegisterAccounts.szMachineID = RoomResolveData.Instance.Get4scalPassword(LobbyResolveData.Instance.GetMechineID(), 32);
        pRegisterAccounts.szWXUnionID = RoomResolveData.Instance.Get4scalPassword(_strUnionid, 50);
        pRegisterAccounts.szWXHeadURL = RoomResolveData.Instance.Get4scalPassword(_strHeadImgUrl, 200);
        pRegisterAccounts.dwFromCategory = 1;
        pRegisterAccounts.dwFromType = 2;
        // loginMsg is replaced outright. nLoginChannel 1 marks this channel, against the 0 written
        // by LoginProcess_Native.
        loginMsg = new LobbyResolveData.LoginMsg();
        loginMsg.Account = pRegisterAccounts.szAccounts;
        loginMsg.PassWord = pRegisterAccounts.szPassWord;
        loginMsg.PlazaVersion = pRegisterAccounts.dwPlazaVersion;
        loginMsg.bActive = (byte)1;
        loginMsg.nLoginChannel = (byte)1;
        pRegisterAccounts.Init((int)MDMGPConstants.MDM_GP_REGISTER, (int)SUBGPConstants.SUB_GP_REGISTER_ACCOUNTS_WX);
        DRAVOLIN.Debug.Log("发送微信注册消息 Account = " + loginMsg.Account + "---NickName = " + pRegisterAccounts.szNickName, null);
    }
    public void WXRegistExtend(ref LobbyResolveData.LoginMsg loginMsg, string result)
    {
        // Returns without touching loginMsg when the decoded JSON is null or empty. Otherwise
        // every key read below must be present, because a missing Hashtable key yields null and
        // ToString on it throws.
        Hashtable htResult = (Hashtable)MiniJSON.jsonDecode(result);
        if (htResult == null || htResult.Count <= 0)
            return;
        CMD_GP_RegisterAccounts_WX pRegisterAccounts = new CMD_GP_RegisterAccounts_WX();
        pRegisterAccounts.wFaceID = (ushort)UnityEngine.Random.Range(0, 10);
        // Gender is 0 only for the exact trimmed value "女" and 1 for anything else.
        pRegisterAccounts.cbGender = htResult["gender"].ToString().Trim() == "女" ? (byte)0 : (byte)1;
        pRegisterAccounts.dwPlazaVersion = 1572875;
        pRegisterAccounts.dwUiondID = 1003;
        pRegisterAccounts.szSpreader = RoomResolveData.Instance.Get4scalPassword(string.Empty, 32);
        pRegisterAccounts.szNickName = RoomResolveData.Instance.Get4scalPassword(LobbyResolveData.Instance.GetRandomName(htResult["nick_name"].ToString().Trim()), 32);//注意是否是微信登陆
        pRegisterAccounts.szPassWord = RoomResolveData.Instance.Get4scalPassword(GlobalLobby.HashString(Guid.NewGuid().ToString("N")), 33);
        pRegisterAccounts.szAccounts = RoomResolveData.Instance.Get4scalPassword(LobbyResolveData.Instance.GetCurTime(), 32);
        pRegisterAccounts.szMachineID = RoomResolveData.Instance.Get4scalPassword(LobbyResolveData.Instance.GetMechineID(), 32);
        pRegisterAccounts.szWXUnionID = RoomResolveData.Instance.Get4scalPassword(htResult["userId"].ToString().Trim(), 50);
        pRegisterAccounts.szWXHeadURL = RoomResolveData.Instance.Get4scalPassword(htResult["picture_small"].ToString().Trim(), 200);
        pRegisterAccounts.dwFromCategory = 1;
        pRegisterAccounts.dwFromType = 2;

        loginMsg = new LobbyResolveData.LoginMsg();
        loginMsg.Account = pRegisterAccounts.szAccounts;
        loginMsg.PassWord = pRegisterAccounts.szPassWord;
        loginMsg.PlazaVersion = pRegisterAccounts.dwPlazaVersion;
        loginMsg.bActive = (byte)1;
        loginMsg.nLoginChannel = (byte)1;
        DRAVOLIN.Debug.Log("昵称:" + htResult["nick_name"].ToString().Trim(), null);
        DRAVOLIN.Debug.Log("UnionID:" + htResult["userId"].ToString().Trim(), null);
        pRegisterAccounts.Init((int)MDMGPConstants.MDM_GP_REGISTER, (int)SUBGPConstants.SUB_GP_REGISTER_ACCOUNTS_WX);
    }
    public void Login(ref LobbyResolveData.LoginMsg loginMsg)
    {
        // Login always registers, so each call builds a new account with a fresh time-based name
        // and a random password.
        Regist(ref loginMsg);
    }

    public string GetParam(string strKey)
    {
        return string.Empty;
    }
    public string GetFaceURL()
    {
        return _strHeadImgUrl;
    }
}
