// VoiceFrame_Mobile: IVoiceFrame over the YunvaIM voice SDK (record, upload, play, login).
using System;
using System.Diagnostics;
using System.IO;
using YunvaIM;

namespace evleren.VoiceFrame
{
    public class VoiceFrame_Mobile : IVoiceFrame
    {
        private string _strCacheFolder;
        private string _strRecordPath;
        private Stopwatch _swRecord = new Stopwatch();

        /// <summary>
        /// The voice SDK's single shared instance, used for every call.
        /// </summary>
        private static YunVaImSDK SDK
        {
            get { return MonoSingleton<YunVaImSDK>.instance; }
        }

        /// <summary>
        /// Must run before StartRecord, which builds the recording path from this folder.
        /// </summary>
        public void Init(string strCacheFolder)
        {
            _strCacheFolder = strCacheFolder;
            if (!Directory.Exists(_strCacheFolder)) Directory.CreateDirectory(_strCacheFolder);
        }

        public void Login(string strNickName, string strUserId)
        {
            // The login text carries the nickname and user id as a JSON object; the result is only
            // logged.
            string tt = "{\"nickname\":\"" + strNickName + "\",\"uid\":\"" + strUserId + "\"}";
            SDK.YunVaOnLogin(tt, "1", new string[] { "0x001" }, 0, (resp) =>
            {
                UnityEngine.Debug.Log("Voice login " + strUserId + ": " + resp.result);
            });
        }

        public void StartRecord()
        {
            // Named by the current time in file-time ticks with the .amr extension, so each
            // recording gets its own file in the cache folder.
            _strRecordPath = _strCacheFolder + "/" + DateTime.Now.ToFileTime() + ".amr";
            _swRecord.Reset();
            _swRecord.Start();
            SDK.RecordStartRequest(_strRecordPath, 1, string.Empty);
        }

        // The recording stops and its file is dropped.
        public void CancelRecord()
        {
            _swRecord.Stop();
            // Copied so the callback deletes this recording even if StartRecord sets a new path
            // first.
            string path = _strRecordPath;
            SDK.RecordStopRequest((stop) =>
            {
                if (File.Exists(path)) File.Delete(path);
            }, (upload) => { }, (discern) => { });
        }

        // actionStopRecord gets the file and its length in milliseconds.
        public void StopRecord(Action<string, int> actionStopRecord)
        {
            _swRecord.Stop();
            // The length is the stopwatch time from StartRecord to this call, taken before the SDK
            // stops; 3.2 s gives 3200.
            int nTime = (int)_swRecord.ElapsedMilliseconds;
            SDK.RecordStopRequest((stop) =>
            {
                // The file path reported by the SDK is passed on, not the one built in
                // StartRecord.
                if (actionStopRecord != null) actionStopRecord(stop.strfilepath, nTime);
            }, (upload) => { }, (discern) => { });
        }

        // actionUploadEnd gets the result code (0 = done), the file's URL and its id.
        public void UploadVoice(string strFilePath, string strFileId, Action<int, string, string> actionUploadEnd)
        {
            SDK.UploadFileRequest(strFilePath, strFileId, (resp) =>
            {
                if (actionUploadEnd != null) actionUploadEnd(resp.result, resp.fileurl, resp.fileid);
            });
        }

        public void PlayVoice(string strFile, Action<int, string> actionAfterPlay)
        {
            // The file is given and the URL left empty; PlayVoiceURL does the reverse, and each
            // callback gets the result code with the file or URL it was given.
            SDK.RecordStartPlayRequest(strFile, string.Empty, string.Empty, (resp) =>
            {
                if (actionAfterPlay != null) actionAfterPlay(resp.result, strFile);
            });
        }

        public void PlayVoiceURL(string strURL, Action<int, string> actionAfterPlay)
        {
            SDK.RecordStartPlayRequest(string.Empty, strURL, string.Empty, (resp) =>
            {
                if (actionAfterPlay != null) actionAfterPlay(resp.result, strURL);
            });
        }
    }
}
