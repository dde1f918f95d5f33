/*
 * Holds page-jump parameters that arrive as a string in WMCallBack and acts on them in
 * AutoEnterPage. WMCallBack splits the string into key/value pairs in _dictParams and raises a
 * pending flag. AutoEnterPage reads pageType, opens a room or a UI frame using pageParam, then
 * clears the parameters. Until AutoEnterPage has been called once, parameters wait for that call;
 * after it, each callback applies them at once.
 */
using UnityEngine;
using System.Collections.Generic;


public class SDK_WM : MonoBehaviour
{
    /// <summary>
    /// url页面切换参数
    /// </summary>
    public const string SHARE_URLPARAMS = "pageType={0}&pageParam={1}";

    public const string KEY_PageType = "pageType";
    public const string KEY_PageParam = "pageParam";
    public const string KEY_GameId = "gameId";
    public const string KEY_ShareUser = "shareUser";

    /// <summary>
    /// Holds the keys and values from callbacks; a later callback overwrites equal keys and adds
    /// new ones until AutoEnterPage clears the dictionary.
    /// </summary>
    Dictionary<string,string> _dictParams = new Dictionary<string, string>();

    bool _bEnterByRoomCode = false;
    bool _bFirstCallAutoEnterPage = false;

    /// <summary>
    /// A missing key yields an empty string, which then fails the int parsing instead of throwing.
    /// </summary>
    public string GetParam(string strKey)
    {
        if (_dictParams.ContainsKey(strKey))
        {
            return _dictParams[strKey];
        }
        return string.Empty;
    }

    public bool AutoEnterPage()
    {
        if (!_bFirstCallAutoEnterPage)
        {
            _bFirstCallAutoEnterPage = true;
        }
        if (!_bEnterByRoomCode)
        {
            DRAVOLIN.Debug.Log("<color=red>不需要自动进入某页面</color>");
            return false;
        }
        string pageType = GetParam(KEY_PageType);
        int nPageType = 0;
        // A missing or non-numeric pageType returns early, leaving the pending flag and the
        // parameters in place.
        if (!int.TryParse(pageType, out nPageType))
        {
            DRAVOLIN.Debug.Log("<color=green>[log]</color>---解析pageType失败");
            return false;
        }
        _bEnterByRoomCode = false;
        bool bResult = false;
        // Example: parameters pageType=1 and pageParam=12 call EnterRoom(12); pageType=2 shows the
        // UI frame whose ID is pageParam; 0 or any other value opens nothing.
        switch (nPageType)
        {
            case 0://游戏内推广，玩家分享WEB游戏给朋友时，不需要特殊跳转，首页即可
                bResult = false;
                break;
            case 1://房间号等其他跳转
                bResult = pageType_EnterRoom();
                break;
            case 2:
                bResult = pageType_OpenFrame();
                break;
        }
        _dictParams.Clear();
        return false;
    }
    /// <summary>
    /// 进某个房间类型
    /// </summary>
    /// <returns></returns>
    bool pageType_EnterRoom()
    {
        // When room entry is refused outside the hall scene, the caller still clears the
        // parameters, so the jump is not tried again later.
        if (Global.Instance.SceneManager.m_CurSence != SceneEnum.Scene_Hall)
        {
            FrameMessageBox.ShowMessageBox(
                UIControl_MessageBox.MessageBoxBtnMode.OKBlank,
                "请先退出当前游戏才能进入指定房间",
                null,
                null,
                null,
                    false,
                    true);
            return false;
        }
        string pageParam = GetParam(KEY_PageParam);
        string strErrorMsg = Localization.GetValue("fanghaohuoqushibai");
        // Values shorter than two characters, such as "5" or an empty string, are rejected with
        // the localized error message.
        if (pageParam.Length < 2)
        {
            FrameMessageBox.ShowMessageBox(
                UIControl_MessageBox.MessageBoxBtnMode.OK,
                strErrorMsg,
                null,
                null,
                null,
                false,
                true);
            return true;
        }
        int nRoomType = 0;
        if (int.TryParse(pageParam, out nRoomType))
        {
            Global.Instance.enterRoomCtrl.EnterRoom(nRoomType);
        }
        else
        {
            FrameMessageBox.ShowMessageBox(
                UIControl_MessageBox.MessageBoxBtnMode.OK,
                strErrorMsg,
                null,
                null,
                null,
                false,
                true);
        }
        return true;
    }

    bool pageType_OpenFrame()
    {
        int nFrameID = 0;
        if (int.TryParse(GetParam(KEY_PageParam), out nFrameID))
        {
            DRAVOLIN.UI.UGUIManager.Instance.ShowUI((DRAVOLIN.UI.UGUIFrameID)nFrameID);
            return true;
        }
        return false;
    }

    void WMCallBack(string strValue)
    {
        _bEnterByRoomCode = true;
        DRAVOLIN.Debug.Log("<color=red>" + strValue + "</color>");
        // Example: "pageType;1;pageParam;12" splits into four parts and stores pageType→1 and
        // pageParam→12; empty entries from doubled semicolons are dropped before the parts are
        // counted.
        var strPamrs = strValue.Split(new char[]{ ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        // An odd part count logs an error and stores nothing, but the pending flag set above stays
        // on.
        if (strPamrs.Length % 2 != 0)
        {
            DRAVOLIN.Debug.LogError("<color=red>[Error]</color>---参数配置数量错误:" + strPamrs.Length);
            return;
        }
        for (int i = 0; i < strPamrs.Length; i+=2)
        {
            _dictParams[strPamrs[i]] = strPamrs[i+1];
        }
        if (_bFirstCallAutoEnterPage)//游戏中再次分享切换页面
        {
            AutoEnterPage();
        }
    }
}
