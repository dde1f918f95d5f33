// FileCacheVoice: keeps the voice cache folder under a size limit by deleting the oldest files.
using System;
using System.IO;
using System.Linq;

namespace evleren.VoiceFrame
{
    public class FileCacheVoice : IVFFileCache
    {
        private string _strFolder;
        private long _lLimitSize;

        // nLimitMB: the folder's limit in megabytes.
        public FileCacheVoice(string strCacheFolder, int nLimitMB)
        {
            // The cast makes the product a long: 50 MB gives 52,428,800 bytes, and 4096 MB does
            // not overflow.
            Init(strCacheFolder, (long)nLimitMB * 1024 * 1024);
        }

        public void Init(string strCacheFolder, long lLimitSize)
        {
            _strFolder = strCacheFolder;
            _lLimitSize = lLimitSize;
            if (!Directory.Exists(_strFolder)) Directory.CreateDirectory(_strFolder);
            CheckAndClear();
        }

        public void CheckAndClear()
        {
            if (!Directory.Exists(_strFolder)) return;
            // Top-level files only, ordered by last write, so the oldest go first.
            FileInfo[] files = new DirectoryInfo(_strFolder).GetFiles().OrderBy(f => f.LastWriteTimeUtc).ToArray();
            long total = files.Sum(f => f.Length);
            // With a 10 MB limit and files of 4, 5 and 6 MB, the total falls from 15 to 11, then
            // to 6, and the newest file stays.
            for (int i = 0; i < files.Length && total > _lLimitSize; i++)
            {
                long len = files[i].Length;
                try
                {
                    // A file that cannot be deleted keeps its size in the total, and the next file
                    // is tried.
                    files[i].Delete();
                    total -= len;
                }
                catch (IOException) { }
            }
        }
    }
}
