/*
 * Implements the native login flow for ILoginProcess. Authorized starts the network login straight
 * away. Regist builds a registration command for a new random account and fills loginMsg with its
 * account, password and version. Login builds a logon command from either the credentials typed in
 * LoadingView or those held in loginMsg. Every string field is packed through Get4scalPassword
 * with a fixed length, and each command ends with Init carrying its message ids. GetParam and
 * GetFaceURL always return empty strings.
 */
using System;
using UnityEngine;

public class LoginProcess_Native : ILoginProcess
{
    public LoginChannel channel
    {
        get { return LoginChannel.Native; }
    }

    public void Authorized()
    {
        Global.Instance.NetworkManager.Login(NetDetailType.Login);
    }

    public string GetParam(string strKey)
    {
        return string.Empty;
    }
    public string GetFaceURL()
    {
        return string.Empty;
    }

    public void Regist(ref LobbyResolveData.LoginMsg loginMsg)
    {
        Debug.Log("<color=green>[log]</color>---LoginProcess_Native_Regist");
        CMD_GP_RegisterAccounts pRegisterAccounts = new CMD_GP_RegisterAccounts();
        // The face id is 0 to 9, because Random.Range with int bounds excludes the upper bound.
        // Gender is 1 only for draws of 6 to 9, so 4 draws in 10 give 1.
        pRegisterAccounts.wFaceID = (ushort)UnityEngine.Random.Range(0, 10);
        pRegisterAccounts.cbGender = (UnityEngine.Random.Range(0, 10) > 5) ? (byte)1 : (byte)0;
        pRegisterAccounts.dwPlazaVersion = 1572875;
        pRegisterAccounts.dwUiondID = LobbyCmd.Game_UnionID;
        pRegisterAccounts.szSpreader = RoomResolveData.Instance.Get4scalPassword(string.Empty, 32);
        pRegisterAccounts.szNickName = RoomResolveData.Instance.Get4scalPassword(LobbyResolveData.Instance.GetRandomName("你好"), 32);//注意是否是微信登陆
        // The password is the hash of a fresh GUID, so every registration gets a new random
        // credential. The same packed value is copied into loginMsg below.
        pRegisterAccounts.szPassWord = RoomResolveData.Instance.Get4scalPassword(GlobalLobby.HashString(Guid.NewGuid().ToString("N")), 33);
        // The account name comes from GetCurTime and is packed to 32 like the other name fields;
        // password fields use 33.
        pRegisterAccounts.szAccounts = RoomResolveData.Instance.Get4scalPassword(LobbyResolveData.Instance.GetCurTime(), 32);

        pRegisterAccounts.szMachineID = RoomResolveData.Instance.Get4scalPassword(LobbyResolveData.Instance.GetMechineID(), 50);

        // loginMsg is replaced outright. nLoginChannel 0 marks this channel, against the 1 written
        // by LoginProcess_WeChat.
        loginMsg = new LobbyResolveData.LoginMsg();
        loginMsg.Account = pRegisterAccounts.szAccounts;
        loginMsg.PassWord = pRegisterAccounts.szPassWord;
        loginMsg.PlazaVersion = pRegisterAccounts.dwPlazaVersion;
        loginMsg.bActive = (byte)1;
        loginMsg.nLoginChannel = (byte)0;

        pRegisterAccounts.Init((int)MDMGPConstants.MDM_GP_REGISTER, (int)SUBGPConstants.SUB_GP_REGISTER_ACCOUNTS);
        RoomResolveData.Instance.RecordMsg("发送注册消息 Account = " + loginMsg.Account + "---NickName = " + pRegisterAccounts.szNickName);
    }
    public void Login(ref LobbyResolveData.LoginMsg loginMsg)
    {
        Debug.Log("<color=green>[log]</color>---LoginProcess_Native_Login");
        CMD_GP_LogonInfoByAccounts pLogonEventByAccounts = new CMD_GP_LogonInfoByAccounts();

        pLogonEventByAccounts.dwPlazaVersion = Player.Instance.m_PlazaVersion;

        // Typed credentials are used only after the account panel's button has set accounterLogin.
        // The typed password is hashed here, whereas loginMsg.PassWord is sent as stored.
        if (LoadingView.accounterLogin == true)
        {
            string _account = LoadingView.Account;
            string _password = GlobalLobby.HashString(LoadingView.Passwod);
            pLogonEventByAccounts.szAccounts = RoomResolveData.Instance.Get4scalPassword(_account, 32);
            pLogonEventByAccounts.szPassWord = RoomResolveData.Instance.Get4scalPassword(_password, 33);
        }
        else
        {
            pLogonEventByAccounts.szAccounts = RoomResolveData.Instance.Get4scalPassword(loginMsg.Account, 32);
            pLogonEventByAccounts.szPassWord = RoomResolveData.Instance.Get4scalPassword(loginMsg.PassWord, 33);
        }
        DRAVOLIN.Debug.Log("account:" + pLogonEventByAccounts.szAccounts, null);
        pLogonEventByAccounts.szHD = RoomResolveData.Instance.Get4scalPassword(loginMsg.Account, 255);
        pLogonEventByAccounts.szMac = RoomResolveData.Instance.Get4scalPassword(loginMsg.Account, 255);
        pLogonEventByAccounts.Init((int)MDMGPConstants.MDM_GP_LOGON, (int)SUBGPConstants.SUB_GP_LOGON_ACCOUNTS);
        RoomResolveData.Instance.RecordMsg("发送登陆消息 Account = " + loginMsg.Account);
    }

    public void WXRegistExtend(ref LobbyResolveData.LoginMsg loginMsg, string result) { }

    public void SaveToFile() { throw new Exception("The method or operation is not implemented."); }
}
