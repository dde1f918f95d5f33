// Assist: shared helpers for components, platform paths, zip unpacking and strings.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Assist
{
    public static T GetComponentForce<T>(this GameObject go) where T : Component
    {
        T com = go.GetComponent<T>();
        return com != null ? com : go.AddComponent<T>();
    }

    public static T GetComponentForce<T>(this Component com) where T : Component
    {
        return GetComponentForce<T>(com.gameObject);
    }

    // Name of the platform folder that holds the unpacked bundles.
    public static string Platform
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android: return "Android";
                case RuntimePlatform.IPhonePlayer: return "IOS";
                default: return "Windows";
            }
        }
    }

    public static string PersistentPath
    {
        get { return Application.persistentDataPath + "/"; }
    }

    // The resource package shipped in StreamingAssets, as a URL that WWW can read.
    public static string ZipPath
    {
        get
        {
            string path = Application.streamingAssetsPath + "/" + Platform + ".zip";
            return path.Contains("://") ? path : "file://" + path;
        }
    }

    // Copies the package at zipPath into the persistent folder and unpacks it there;
    // done gets the error text ("" on success) and whether it succeeded.
    public static void CopyAndUnZip(string zipPath, Action<string, bool> done, Action<float> progress)
    {
        GameObject go = GameObject.Find("ZipCopyAssist");
        if (go == null)
        {
            go = new GameObject("ZipCopyAssist");
            UnityEngine.Object.DontDestroyOnLoad(go);
        }
        go.GetComponentForce<Core.ZipCopyAssist>().Do(zipPath, (string result) =>
        {
            if (done != null) done(result, string.IsNullOrEmpty(result));
        }, progress);
    }

    public static bool HasChinese(string str)
    {
        return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"[\u4e00-\u9fa5]");
    }

    // Seconds since 1970-01-01 UTC.
    public static string GetTimeStamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
    }
}
