// Stand-in for the YunvaIM voice SDK (YunVaImSDK, MonoSingleton, CmdChannel): there is no microphone, so requests answer through their callbacks with a failure result.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace YunvaIM
{
    public enum CmdChannel { IM_LOGIN = 1, IM_FRIEND, IM_GROUP, IM_CHAT, IM_CHANNEL, IM_TOOLS }

    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        static T _instance;
        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<T>();
                }
                return _instance;
            }
        }
    }

    public class LoginResp { public int result; public string msg; }
    public class RecordStopResp { public int result; public string msg, strfilepath; }
    public class UploadFileResp { public int result; public string msg, fileurl, fileid; }
    public class SpeechDiscernResp { public int result; public string msg, text; }
    public class PlayResp { public int result; public string msg; }

    public class YunVaImSDK : MonoSingleton<YunVaImSDK>
    {
        const int Failed = 1;
        string recordPath;
        readonly List<Action> answers = new List<Action>();

        public void YunVaOnLogin(string loginInfo, string serverId, string[] channelIds, int readStatus, Action<LoginResp> onLogin)
            => answers.Add(() => onLogin?.Invoke(new LoginResp { result = Failed, msg = "no voice server to log in to" }));

        public void RecordStartRequest(string filePath, int speech, string ext)
        {
            recordPath = filePath;
            Debug.LogWarning("YunVaImSDK: no microphone, nothing is recorded to " + filePath);
        }

        public void RecordStopRequest(Action<RecordStopResp> onStop, Action<UploadFileResp> onUpload, Action<SpeechDiscernResp> onDiscern)
        {
            string why = "no microphone: " + recordPath + " was not recorded";
            answers.Add(() =>
            {
                onStop?.Invoke(new RecordStopResp { result = Failed, msg = why, strfilepath = string.Empty });
                onUpload?.Invoke(new UploadFileResp { result = Failed, msg = why, fileurl = string.Empty });
                onDiscern?.Invoke(new SpeechDiscernResp { result = Failed, msg = why, text = string.Empty });
            });
        }

        public void UploadFileRequest(string filePath, string fileId, Action<UploadFileResp> onUpload)
            => answers.Add(() => onUpload?.Invoke(new UploadFileResp { result = Failed, msg = "no voice server to upload " + filePath + " to", fileurl = string.Empty, fileid = fileId }));

        public void RecordStartPlayRequest(string filePath, string url, string ext, Action<PlayResp> onPlayed)
            => answers.Add(() => onPlayed?.Invoke(new PlayResp { result = Failed, msg = "no audio output for " + (string.IsNullOrEmpty(url) ? filePath : url) }));

        void Update()
        {
            var now = answers.ToArray();
            answers.Clear();
            foreach (var a in now) a();
        }
    }
}
