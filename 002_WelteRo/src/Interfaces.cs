/*
 * Loose contracts used across the client. They cover a login process tied to a LoginChannel that
 * works on a LobbyResolveData.LoginMsg, a player head with its owner id, string-list setters, and
 * a registered component base type. The rest are callback-based resource requests carrying a
 * caller argument, room info text, a ByteBuffer message sender and a singleton flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface ILoginProcess
{
    LoginChannel channel { get; }
    void Authorized();
    /// <summary>
    /// LoginMsg is passed by ref, so an implementation that assigns the parameter replaces the
    /// caller's value.
    /// </summary>
    void Regist(ref LobbyResolveData.LoginMsg loginMsg);
    void Login(ref LobbyResolveData.LoginMsg loginMsg);
    void WXRegistExtend(ref LobbyResolveData.LoginMsg loginMsg, string result);
    string GetParam(string strKey);
    string GetFaceURL();
}

public interface IPlayerHeadInGame
{
    Transform trPlayerHeadInGame { get; }
    int UserIdOwner { get; }
}

public interface IProtoBufable
{
    void Set(List<string> inValues);
}

public interface IRegisteredComponent
{
    Type GetRegisteredComponentBaseClassType();
}

public interface IResourceManager
{
    void AddRequest(string strName, string strFolder, Action<UnityEngine.Object, object> actionLoaded, object arg);
}

public interface IRoomInfoGenerater
{
    string GetRoomCode();
    string GetHosterName();
    string GetRoomKind();
}

public interface ISendNetMsgCtrl
{
    void PushSendMsg(ByteBuffer buffer, int nDataSize);
}

internal interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
