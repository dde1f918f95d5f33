using UnityEngine;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Net;
using System.Text;

public class ResourceLoadingManager {
    public delegate void ProgressDelegate(float progress);
    public delegate void VOIDDELEGATE();
    public enum STATUS
    {
        NONE,
        INIT,
        REQ,
        PREPARE,
        CHECK,
        PATCH,
        LOGIN,
        NEW,
        EXCEPTION,
        NOTHING,
    };
    public delegate void CallBackDelegate(string name, string text);
    public static string s_NetFailTip;
    public static string s_NewVersionTip;

    public static string s_buttonTip;
    public static Texture m_Texture;

    public static Texture m_Texturefg;

    public static Texture m_buttonbg;

    public static Font m_customFont;

    public static STATUS s_Status = STATUS.NONE;
    public static string url = "http://192.168.1.98:8793/";
    public static int nTimeOut = 0;
    public static ProgressDelegate OnProgress = null;
    public static WWW s_CurWWW = null;
    static MemoryStream s_Ms = null;
    static ZipInputStream s_Zip = null;
    public static VOIDDELEGATE onWWWFinish = null;

    public static DateTime? InTime = null;

    public class ResCallBack
    {
        public string name;
        public CallBackDelegate onConfigLoaded;
    }
    public static List<ResCallBack> s_Buff = new List<ResCallBack>();

    public static long s_CurSize = 0;
    public static string s_CurSceneName;
    static string s_LastDate = null;
    static string s_LastContentLength = null;
    static string s_Excetption = null;

    static bool s_WriteFile = false;
    static float s_DialogHeight = 200.0f;

    static int win_bg_width = 660;
    static int win_bg_height = 221;

    static int win_fg_width = 500;
    static int win_fg_height = 100;

    public static string Url
    {
        get
        {
            return url;
        }
    }

    public static void RequestCallBack(string name, CallBackDelegate onResourceLoaded)
    {
        ResCallBack call = new ResCallBack();
        call.name = name;
        call.onConfigLoaded = onResourceLoaded;

        s_Buff.Add(call);
    }

    public static void Init()
    {
        EnterStatus(STATUS.INIT);
    }

    public static void InitComponent()
    {
        EnterStatus(STATUS.REQ);

        if (OnProgress != null)
        {
            OnProgress(0.1f);
        }
    }

    static void EnterStatus(STATUS status)
    {
        s_Status = status;
    }

    static void OnNewVersionOk(object[] args)
    {
        try
        {
            DirectoryInfo TmpFolder = new DirectoryInfo(Application.persistentDataPath);
            if (TmpFolder.Exists)
            {
                TmpFolder.Delete(true);
            }
        }
        catch
        {
        }
        string url = string.Empty;
#if UNITY_STANDALONE_OSX
                url = string.Empty;
                Application.OpenURL(url);
                Application.Quit();
#else
        Application.OpenURL(url);
        Application.Quit();
#endif
    }

    static void WaitRes()
    {
        string szName = string.Empty;
        try
        {
            if (s_Zip == null)
            {
                s_Ms = new MemoryStream(s_CurWWW.bytes);
                s_Zip = new ZipInputStream(s_Ms);
            }
            ZipEntry ent = s_Zip.GetNextEntry();
            if (ent != null)
            {
                if (ent.IsFile)
                {
                    byte[] data = ReadEntry(s_Zip);
                    string text = System.Text.Encoding.UTF8.GetString(data);
                    szName = ent.Name;
                    OnCallBack(szName, text);
                    s_CurSize += ent.CompressedSize;
                    if (OnProgress != null)
                    {
                        OnProgress(0.5f + 0.42f * s_CurSize / s_CurWWW.bytes.Length);
                    }
                }
            }
            else
            {
                if (s_WriteFile)
                {
                    FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/Config.data");
                    FileStream writefile = null;
                    try
                    {
                        writefile = fileInfo.OpenWrite();
                        writefile.Write(s_CurWWW.bytes, 0, s_CurWWW.bytes.Length);
                        writefile.Close();
                        PlayerPrefs.SetString("ConfigDataTime", s_LastDate);
                        PlayerPrefs.SetString("ConfigDataLength", s_LastContentLength);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex);
                        if (writefile != null)
                        {
                            writefile.Close();
                        }
                        if (fileInfo.Exists)
                        {
                            fileInfo.Delete();
                        }
                        PlayerPrefs.SetString("ConfigDataTime", string.Empty);
                        PlayerPrefs.SetString("ConfigDataLength", string.Empty);
                    }
                }

                s_Zip.Close();
                s_Ms.Close();
                s_Zip = null;
                s_Ms = null;
                s_CurWWW = null;

                EnterStatus(STATUS.CHECK);
            }
        }
        catch (System.Exception ex)
        {
            EnterStatus(STATUS.NEW);
            Debug.Log(ex);
        }
    }

    private static byte[] ReadEntry(ZipInputStream zip)
    {
        using (MemoryStream output = new MemoryStream())
        {
            byte[] buffer = new byte[4096];
            int count;
            while ((count = zip.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, count);
            }
            return output.ToArray();
        }
    }

    static void OnCallBack(string szName, string text)
    {
        szName = Path.GetFileNameWithoutExtension(szName);
        foreach (ResCallBack fun in s_Buff)
        {
            if (fun.name == szName && fun.onConfigLoaded != null)
            {
                fun.onConfigLoaded(szName, text);
            }
        }
    }

    public static bool IsSceneCaching(string szName)
    {
        return true;
    }

    static void EnterLogin()
    {
    }


    public static void Runtime_Req_Frag()
    {
        
    }

    public static void Runtime_Update()
    {
        
    }

    static void Req_Config()
    {
        string url = ResourceLoadingManager.url + "Config.data";

        if (s_CurWWW == null)
        {
            try
            {
                HttpWebRequest httpRq = (HttpWebRequest)HttpWebRequest.Create(url);
                httpRq.Method = "HEAD";
                HttpWebResponse response = (HttpWebResponse)httpRq.GetResponse();
                DateTime date = response.LastModified;
                s_LastDate = date.ToString();
                string lasttime = PlayerPrefs.GetString("ConfigDataTime", string.Empty);
                string lastLength = PlayerPrefs.GetString("ConfigDataLength", string.Empty);
                FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/Config.data");

                s_LastContentLength = response.ContentLength.ToString();
                if (s_LastDate == lasttime && fileInfo.Exists && s_LastContentLength == lastLength)
                {
                    if (Application.platform == RuntimePlatform.WindowsEditor)
                    {
                        url = "file:///" + Application.persistentDataPath + "/Config.data";
                    }
                    else
                    {
                        url = "file://" + Application.persistentDataPath + "/Config.data";
                    }
                }
                else
                {
                    Caching.CleanCache();
                    if (fileInfo.Exists)
                    {
                        fileInfo.Delete();
                    }
                    s_WriteFile = true;
                }
                response.Close();
                httpRq.Abort();
            }
            catch (Exception)
            {
                throw new Exception(s_NetFailTip);
            }
            s_CurWWW = new WWW(url);
        }


        float fProcess = 0.1f + 0.4f * s_CurWWW.progress;

        if (s_CurWWW.isDone)
        {
            if (s_CurWWW.error == null)
            {
                EnterStatus(STATUS.PREPARE);
            }
            else
            {
                throw new Exception(s_NetFailTip);
            }
        }

        if (OnProgress != null)
        {
            OnProgress(fProcess);
        }
    }

    public static void Update()
    {
        try
        {
            switch (s_Status)
            {
                case STATUS.INIT:
                    InitComponent();
                    break;
                case STATUS.REQ:
                    Req_Config();
                    break;
                case STATUS.PREPARE:
                    WaitRes();
                    break;
                case STATUS.LOGIN:
                    EnterLogin();
                    break;
                case STATUS.CHECK:
                    break;
                default:
                    break;
            }
        }
        catch (Exception ex)
        {
            s_Excetption = ex.Message;
            EnterStatus(STATUS.EXCEPTION);
        }
    }

    public class WebStates
    {
        public WebRequest httpRq;
        public string m_Name;
    }

    static void doNewVersionWindow(int windowId)
    {
        GUILayout.BeginVertical();

        GUI.DrawTexture(new Rect(0, 0, win_bg_width, win_bg_height), m_Texture);

        GUILayout.BeginArea(new Rect(0 + 80, 0 + 40, win_fg_width, win_fg_height));
        GUI.DrawTexture(new Rect(0, 0, win_fg_width, win_fg_height), m_Texturefg);
        GUIStyle labelStyle = new GUIStyle();
        labelStyle.normal.textColor = Color.white;
        labelStyle.fontSize = 22;
        GUI.skin.textArea.font = m_customFont;

        GUI.TextArea(new Rect(117, 30, 300, 50), s_NewVersionTip, win_fg_width, labelStyle);

        GUILayout.EndArea();



        GUILayout.BeginArea(new Rect((win_bg_width - 100) / 2, s_DialogHeight - 40, 100, 40));

        GUI.DrawTexture(new Rect(0, 0, 100, 40), m_buttonbg);
        GUIStyle buttonStyle = new GUIStyle();
        buttonStyle.fontSize = 18;
        buttonStyle.normal.textColor = Color.white;
        GUI.skin.button.font = m_customFont;

        if (GUI.Button(new Rect(30, 10, 50, 30), s_buttonTip, buttonStyle))
        {
            OnNewVersionOk(null);
        }
        GUILayout.EndArea();

        GUILayout.EndVertical();
    }

    public static void OnExceptionGUI()
    {
        if (s_Status == STATUS.NEW)
        {
            float fCenterX = Screen.width / 2f;
            float fCenterY = Screen.height / 2f;
            float fPosX = fCenterX - (win_bg_width / 2f);
            float fPosY = fCenterY - (win_bg_height / 2f);

            Rect rect = new Rect(fPosX, fPosY + 30, win_bg_width, win_bg_height);
            GUILayout.Window(1, rect, doNewVersionWindow, string.Empty, GUIStyle.none);
        }
    }

    static void OnExceptionOk(object[] args)
    {
        Application.Quit();
    }

    public static void ReSetResourceLoading()
    {
        s_CurSize = 0;
        s_CurWWW = null;

        Init();
    }
}
