// ReadFileManager: downloads text files (lists, rules) with WWW.
using System;
using System.Collections;
using UnityEngine;

public class ReadFileManager : MonoBehaviour
{
    // back gets the finished download; fail runs instead when the URL is empty or the download fails.
    public void DownLoadRes(string url, Action<WWW> back, Action fail = null)
    {
        if (string.IsNullOrEmpty(url))
        {
            if (fail != null) fail();
            return;
        }
        StartCoroutine(DownLoad(url, back, fail));
    }

    private IEnumerator DownLoad(string url, Action<WWW> back, Action fail)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            if (back != null) back(www);
        }
        else
        {
            Debug.LogWarning("DownLoadRes failed: " + url + " " + www.error);
            if (fail != null) fail();
        }
    }
}
