/*
 * Fetches a small remote text file once at startup and keeps its values in a string-keyed table.
 * Awake marks the data unloaded and starts LoadConfig, which waits for the download, splits the
 * text on ';', and stores up to three fields under keys from Define through AddKeyValue. It then
 * sets IsLoaded and calls actionLoadedConfigEnd, so code reading the values should wait for
 * either. The two GetKeyValue overloads read values back through ToolsUseful.GetTableParam,
 * starting from a default the caller supplies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Action = System.Action;

public class WebGameDefine : SingletonMonoBehaviour<WebGameDefine>
{
    public Action actionLoadedConfigEnd;

    /// <summary>
    /// Holds int and string values side by side under string keys; each GetKeyValue overload reads
    /// it back with its own type parameter.
    /// </summary>
    private Hashtable _tableConfig = new Hashtable();

    public void AddKeyValue(string strKey, int nValue)
    {
        // An existing key is overwritten, so a later AddKeyValue for the same key, of either type,
        // replaces the earlier value.
        if (_tableConfig.Contains(strKey))
        {
            _tableConfig[strKey] = nValue;
        }
        else
        {
            _tableConfig.Add(strKey, nValue);
        }
        Debug.Log("<color=#FFA300FF>" + "AddKEYValue:" + strKey + "->" + nValue + "</color>");
    }

    public void AddKeyValue(string strKey, string strValue)
    {
        if (_tableConfig.Contains(strKey))
        {
            _tableConfig[strKey] = strValue;
        }
        else
        {
            _tableConfig.Add(strKey, strValue);
        }
        Debug.Log("<color=#FFA300FF>" + "AddKEYValue:" + strKey + "->" + strValue + "</color>");
    }

    public int GetKeyValue(string strKey, int nDefault)
    {
        int nRetValue = nDefault;
        // nRetValue is passed by ref, so it stays nDefault unless GetTableParam writes to it; the
        // bool result changes nothing.
        if (evleren.ToolsUseful.GetTableParam<int>(_tableConfig, strKey, ref nRetValue))
        {
            
        }

        return nRetValue;
    }

    public string GetKeyValue(string strKey, string strDefault)
    {
        string strRetValue = strDefault;
        evleren.ToolsUseful.GetTableParam<string>(_tableConfig, strKey, ref strRetValue);

        // Any value shorter than two characters counts as unset: a stored x returns strDefault.
        if (strRetValue.Length < 2)
            strRetValue = strDefault;
        return strRetValue;
    }

    public bool IsLoaded
    {
        get;
        set;
    }

    protected override void Awake()
    {
        base.Awake();
        IsLoaded = false;
        StartCoroutine(LoadConfig(@"https://www.config-host.example/MoblieText/dda/ContainIsHide_Version.txt"));
    }

    private IEnumerator LoadConfig(string strURL)
    {
        // Appending ? and Time.time gives the request a query string that changes with game time.
        string ServerPath_CheckShowCtrlTmp = strURL + "?" + Time.time;
        WWW www = new WWW(ServerPath_CheckShowCtrlTmp);
        // The coroutine yields one frame per check until the download finishes.
        yield return 0;
        while (!www.isDone) yield return 0;

        try
        {
            if (www.error == null && www.text.Length > 0)
            {
                // With text 2;abc;1, contents[0] 2 becomes the int check value, contents[1] abc is
                // stored under WGameDefineID_ShareURL, and contents[2] 1 becomes the force tag;
                // missing trailing fields are simply not stored.
                string[] contents = www.text.Split(';');
                if (contents.Length > 0)
                {
                    // 1 \u5fae\u4fe1\u767b\u5f55\u6392\u5e8f
                    int nCheckValue = 0;
                    // A first field that is not an integer is skipped rather than stored.
                    if (int.TryParse(contents[0], out nCheckValue))
                        AddKeyValue(Define.WGameDefineID_CheckShowWeChatLoginVersion, nCheckValue);
                }

                if (contents.Length > 1)
                {
                    // 2 \u5206\u4eaburl
                    AddKeyValue(Define.WGameDefineID_ShareURL, contents[1]);

                }

                if (contents.Length > 2)
                {

                    //3 \u5feb\u901f\u5f00\u59cb \u5f3a\u5236\u8fdb\u5165\u65b0\u624b\u623f\u95f4 0\u4e0d\u5f3a\u5236 1\u5f3a\u5236
                    int nForceTag = 0;
                    if (int.TryParse(contents[2], out nForceTag))
                        AddKeyValue(Define.WGameDefineID_QuickStartForceFirstRoom, nForceTag);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("<color=green>" + "[log]" + "</color>" + "---" + "LoadWebGameDefineError:" + ex.Message);
        }

        // These run after the try/catch, so a failed download or an exception still marks loading
        // done and fires the callback once, provided it was assigned by then.
        IsLoaded = true;
        if (actionLoadedConfigEnd != null)
        {
            actionLoadedConfigEnd();
        }
    }
}
