/*
 * Voice contracts for a size-limited file cache, recording with a stop callback, playback from a
 * file or URL, and a combined frame that also initialises, uploads and logs in.
 */
using System;

namespace evleren.VoiceFrame
{
    public interface IVFFileCache
    {
        void Init(string strCacheFolder, long lLimitSize);
        void CheckAndClear();
    }

    /// <summary>
    /// Because it inherits IVoiceRecord and IVoicePlay, an implementation must also supply their
    /// five methods.
    /// </summary>
    public interface IVoiceFrame : IVoiceRecord, IVoicePlay
    {
        void Init(string strCacheFolder);
        void UploadVoice(string strFilePath, string strFileId, Action<int, string, string> actionUploadEnd);
        void Login(string strNickName, string strUserId);
    }

    public interface IVoicePlay
    {
        void PlayVoice(string strFile, Action<int, string> actionAfterPlay);
        void PlayVoiceURL(string strURL, Action<int, string> actionAfterPlay);
    }

    public interface IVoiceRecord
    {
        void StartRecord();
        void CancelRecord();
        void StopRecord(Action<string, int> actionStopRecord);
    }
}
