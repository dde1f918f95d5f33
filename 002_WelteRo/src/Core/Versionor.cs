/*
 * Checks whether the unpacked resource folder matches the expected version, and if not, downloads
 * one zip archive, unpacks it on a worker thread and records the new version. Check creates the
 * single handler object and wires up the callbacks. Start then either finishes at once or starts
 * the Load coroutine. Load and the worker thread reach Update only through the m_ fields: the
 * thread adds extracted bytes to m_CurrentSize and raises m_bUpZipOver1 or m_bUpError. Update
 * polls these every frame on the main thread, reports progress, writes the version file and calls
 * UpdateDone, which fires the completion callback and destroys the object.
 */
using System;
using System.Collections;
using UnityEngine;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

namespace Core
{
    /// <summary>
    /// 应用更新器 [Out-Most]
    /// Version of app update manager
    /// </summary>
    public class Versionor : MonoBehaviour
    {
        #region Members and properties

        private Action loaded;
        private Action<float> loadSize;
        private Action<float> loadProgress;
        /// <summary>
        /// Starts as an empty delegate, so the many unguarded tip calls work even when Check gets
        /// no tip callback. OnDestroy sets it to null.
        /// </summary>
        private Action<string> UpdateLoadingTip = delegate { };
        /// <summary>
        /// Expected version. CheckVersion compares the stored number against it, and Update writes
        /// it to the version file after a successful unpack.
        /// </summary>
        public int m_ServerVersion = LobbyCmd.Game_Version;
        /// <summary>
        /// Divisor for unpack progress. Update and OnUnZipProgress show m_CurrentSize, or num, as a
        /// fraction of this fixed total.
        /// </summary>
        public int m_PacketSize = 61331717;
        public int m_LocalVersion = 0;
        /// <summary>
        /// Bytes written so far by the extraction thread. InitDownData resets it to zero before
        /// each download.
        /// </summary>
        public int m_CurrentSize = 0;
        /// <summary>
        /// Set by the worker thread when OnUpZipThread1 finishes. Update then writes the version
        /// file and ends the update.
        /// </summary>
        public bool m_bUpZipOver1 = false;
        public bool m_bUpZipOver2 = false;
        public bool m_bUpZipOver3 = false;
        /// <summary>
        /// True from the moment the zip is saved until unpacking ends. While it is set, Update
        /// shows either unpack progress or the download failure tip.
        /// </summary>
        public bool m_bUpZipStatus = false;
        /// <summary>
        /// Master switch for Update's polling. It is cleared on completion or on error, so each
        /// outcome is handled once.
        /// </summary>
        public bool m_bDownStatus = false;
        /// <summary>
        /// Set by a worker thread when extraction throws. Update then stops polling and deletes the
        /// version file, so CheckVersion fails on the next start and the package is fetched again.
        /// </summary>
        public bool m_bUpError = false;
        /// <summary>
        /// Load clears this when the download returns no bytes. The extraction thread is then never
        /// started, and Update keeps showing the download failure tip.
        /// </summary>
        public bool m_bDownSucess = false;
        /// <summary>
        /// Filled in Load before the thread starts, so the worker builds its paths from plain
        /// fields instead of calling Application members.
        /// </summary>
        private string m_LocalPath = string.Empty;
        private string m_LocalPlatm = string.Empty;
        /// <summary>
        /// Shared handler object. Check only builds one while it is null. Once UpdateDone destroys
        /// it, Unity's overloaded null test lets a later Check create a fresh one.
        /// </summary>
        private static GameObject handle;

        #endregion
        #region Monobehaviour


        #region UnityCallback

        /// <summary>
        /// Downloads when the platform folder is missing, or when it exists but CheckVersion
        /// reports a missing or different version. Otherwise it finishes immediately through
        /// UpdateDone.
        /// </summary>
        void Start()
        {
            //初始化下载更新包，如果存在，第二次执行。
            if (!Directory.Exists(Application.persistentDataPath + "/"+Assist.Platform))
            {
                UpdateLoadingTip("正在下载资源...");
                this.m_bDownStatus = true;
                InitDownData();
                StartCoroutine(Load());
            }
            else
            {
                //判断资源是否需要更新
                if (CheckVersion())
                {
                    UpdateDone();
                }
                else
                {
                    UpdateLoadingTip("正在下载资源...");
                    this.m_bDownStatus = true;
                    InitDownData();
                    StartCoroutine(Load());
                }
            }
        }

        /// <summary>
        /// Runs on the main thread and turns the flags set by Load and the extraction thread into
        /// tips, the version file and completion.
        /// </summary>
        void Update()
        {
            if (this.m_bDownStatus)
            {
                string path = Application.persistentDataPath + "/DDAVersion.txt";
                if (this.m_bUpZipStatus)
                {
                    if (m_bDownSucess)
                    {
                        // Example: if m_CurrentSize is half of m_PacketSize, progress is 0.5 and
                        // the tip reads 50%. A count above the total is clamped to 1, which shows
                        // as 100%.
                        float progress = (float)m_CurrentSize / (float)m_PacketSize;
                        progress = progress > 1 ? 1 : progress;
                        UpdateLoadingTip("正在解压资源" + (int)(progress * 100) + "%...");
                        if (loadProgress != null)
                            loadProgress((float)progress);
                    }
                    else
                    {
                        UpdateLoadingTip("下载资源失败");
                    }
                   
                }
                if (this.m_bUpZipOver1)
                {
                    this.m_bDownStatus = false;
                    this.m_bUpZipStatus = false;
                    // Storing the server version here is what lets CheckVersion skip the download
                    // on the next start.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                        File.WriteAllText(path, m_ServerVersion.ToString());
                    }
                    else
                    {
                        File.WriteAllText(path, m_ServerVersion.ToString());
                    }
                    UpdateDone();
                }
                if (this.m_bUpError)
                {
                    this.m_bDownStatus = false;
                    this.m_bUpZipStatus = false;
                    UpdateLoadingTip("解压失败请重新下载或者请检查网络");
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Resets the counter and outcome flags, so results from an earlier attempt cannot end or
        /// fail the new one. m_bDownSucess is reset by Load instead.
        /// </summary>
        private void InitDownData()
        {
            m_CurrentSize = 0;
            m_bUpZipOver1 = false;
            m_bUpZipOver2 = false;
            m_bUpZipOver3 = false;
            m_bUpZipStatus = false;
            m_bUpError = false;
        }

        /// <summary>
        /// 更新压缩包
        /// </summary>
        IEnumerator Load()
        {
            // The archive is saved beside the target folder, named after the platform with a .zip
            // suffix, which is the path OnUpZipThread1 reopens.
            string desPath = Application.persistentDataPath + "/" + Assist.Platform + ".zip";
            string srcPath = Application.persistentDataPath +"/"+ Assist.Platform;

            yield return null;
            m_bDownSucess = true;
            if (Directory.Exists(srcPath))
            {
                // Deleting the old tree before downloading means files missing from the new
                // package do not survive the update.
                Directory.Delete(srcPath, true);
                yield return new WaitForSeconds(0.02f);
            }
            if (!Directory.Exists(Application.persistentDataPath))
            {
                Directory.CreateDirectory(Application.persistentDataPath);
            }
            UpdateLoadingTip("正在下载资源...");
            yield return null;
            desPath = Application.persistentDataPath + "/" + Assist.Platform + ".zip";
            if (File.Exists(desPath))
            {
                File.Delete(desPath);
            }

            string strURL = string.Empty;

            strURL = "http://downloads.example/Android20170711.zip";
            WWW w = new WWW(strURL);

            // Polls the request once per frame and forwards its 0 to 1 progress to the caller's
            // progress callback.
            while (!w.isDone)
            {
                if (loadProgress != null)
                {
                    loadProgress(w.progress);
                }
                yield return null;
            }
            // An empty response only marks failure. The file is still written and the folders are
            // still created below, but no extraction thread is started.
            if (w.bytes.Length <= 0)
                m_bDownSucess = false;
            File.WriteAllBytes(desPath, w.bytes);
            // From here on, Update reports unpack progress from m_CurrentSize instead of download
            // progress.
            m_bUpZipStatus = true;
            UpdateLoadingTip("正在解压资源请耐心等待...");
            
            // Resets the progress callback to 0, so the bar restarts for the unpack phase after
            // the download phase filled it.
            if (loadProgress != null)
                loadProgress(0);
            yield return null;
            string dir = Application.persistentDataPath + "/";
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            if (!Directory.Exists(srcPath))
            {
                Directory.CreateDirectory(srcPath);
            }
            m_LocalPath = Application.persistentDataPath;
            m_LocalPlatm = Assist.Platform;
            // Extraction runs on a separate thread while frames keep running. Its only link back
            // is the shared fields that Update polls.
            if (m_bDownSucess)
            {
                ThreadStart threadStart = new ThreadStart(OnUpZipThread1);
                Thread thread = new Thread(threadStart);
                thread.Start();
            }
          

            if (!m_bDownSucess)
            {
                UpdateLoadingTip("下载资源失败..");
            }
        }

        /// <summary>
        /// Dropping the callbacks stops this destroyed object from keeping references to the
        /// caller's delegates.
        /// </summary>
        private void OnDestroy()
        {
            this.loaded = null;
            this.loadProgress = null;
            this.UpdateLoadingTip = null;
        }

        #region 解压的三个线程

        /// <summary>
        /// Adds a byte count to m_CurrentSize, the same total that the extraction loops increase
        /// directly.
        /// </summary>
        void onThreadOver(int totalByte)
        {
            m_CurrentSize += totalByte;
        }

        /// <summary>
        /// Resolves an entry name under baseDir and throws for any name whose full path leaves that
        /// folder, such as one with leading ../ parts. Appending the separator first stops a
        /// sibling folder like data2 from passing the ordinal prefix test for data.
        /// </summary>
        private static string GetEntryPath(string baseDir, string entryName)
        {
            string root = Path.GetFullPath(baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(root, entryName));
            if (!fullPath.StartsWith(root, StringComparison.Ordinal))
            {
                throw new IOException("Zip entry outside target folder: " + entryName);
            }
            return fullPath;
        }
        /// <summary>
        /// Streams each entry of the saved zip into the platform folder, creating directories as
        /// entry names require, then sets m_bUpZipOver1 and deletes the archive. Any exception
        /// during extraction sets m_bUpError instead and leaves the zip in place.
        /// </summary>
        void OnUpZipThread1()
        {
            String zip_FILE_Path = m_LocalPath + "/" + m_LocalPlatm + ".zip";
            String srcPath = m_LocalPath + "/" + m_LocalPlatm + "/";
            String FILE_Path = zip_FILE_Path;
            ZipInputStream s = new ZipInputStream(File.OpenRead(FILE_Path));
            try
            {
                ZipEntry theEntry;
                //读取zip文件
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);

                    // Folders named by the entry are created first, so File.Create below always
                    // has a parent directory.
                    if (directoryName != String.Empty)
                    {
                        Directory.CreateDirectory(GetEntryPath(srcPath, directoryName));
                    }

                    if (fileName != String.Empty)
                    {
                        //将zip文件解压
                        FileStream streamWriter = File.Create(GetEntryPath(srcPath, theEntry.Name));

                        // Copies in 10240-byte chunks. Read returns 0 at the end of the current
                        // entry, which ends the loop. Each chunk is added to the shared
                        // m_CurrentSize that Update turns into a percentage.
                        int size = 2048;
                        byte[] data = new byte[10240];
                        while (true)
                        {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                                m_CurrentSize += size;
                            }
                            else
                                break;
                        }
                        streamWriter.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                m_bUpError = true;
                s.Close();
                Debug.Log(ex);
                return;
            }
            // The success flag is raised only after the input stream closes. A failure to delete
            // the zip afterwards is only logged and does not undo success.
            s.Close();
            this.m_bUpZipOver1 = true;
            try
            {
                File.Delete(zip_FILE_Path);
            }
            catch (Exception ex)
            {
                Loger.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same extraction as OnUpZipThread1, but for the archive with the _2 suffix, and it
        /// signals through m_bUpZipOver2.
        /// </summary>
        void OnUpZipThread2()
        {
            String zip_FILE_Path = m_LocalPath + "/" + m_LocalPlatm + "_2.zip";
            String srcPath = m_LocalPath + "/" + m_LocalPlatm + "/";
            String FILE_Path = zip_FILE_Path;
            ZipInputStream s = new ZipInputStream(File.OpenRead(FILE_Path));
            try
            {
                ZipEntry theEntry;
                //读取zip文件
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);

                    if (directoryName != String.Empty)
                    {
                        Directory.CreateDirectory(GetEntryPath(srcPath, directoryName));
                    }

                    if (fileName != String.Empty)
                    {
                        //将zip文件解压
                        FileStream streamWriter = File.Create(GetEntryPath(srcPath, theEntry.Name));
                        int size = 2048;
                        byte[] data = new byte[10240];
                        while (true)
                        {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                                m_CurrentSize += size;
                            }
                            else
                                break;
                        }
                        streamWriter.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                m_bUpError = true;
                s.Close();
                Debug.Log(ex);
                return;
            }
            this.m_bUpZipOver2 = true;
            s.Close();
            try
            {
                File.Delete(zip_FILE_Path);
            }
            catch (Exception ex)
            {
                Loger.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same extraction again for the archive with the _3 suffix, signalling through
        /// m_bUpZipOver3.
        /// </summary>
        void OnUpZipThread3()
        {
            String zip_FILE_Path = m_LocalPath + "/" + m_LocalPlatm + "_3.zip";
            String srcPath = m_LocalPath + "/" + m_LocalPlatm + "/";


            String FILE_Path = zip_FILE_Path;

            ZipInputStream s = new ZipInputStream(File.OpenRead(FILE_Path));

            try
            {
                ZipEntry theEntry;
                //读取zip文件
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);

                    if (directoryName != String.Empty)
                    {
                        Directory.CreateDirectory(GetEntryPath(srcPath, directoryName));
                    }

                    if (fileName != String.Empty)
                    {
                        //将zip文件解压
                        FileStream streamWriter = File.Create(GetEntryPath(srcPath, theEntry.Name));
                        int size = 2048;
                        byte[] data = new byte[10240];

                        while (true)
                        {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                                m_CurrentSize += size;
                            }
                            else
                                break;
                        }

                        streamWriter.Close();


                    }
                }
            }
            catch (Exception ex)
            {
                m_bUpError = true;
                s.Close();
                Debug.Log(ex);
                return;
            }
            this.m_bUpZipOver3 = true;
            s.Close();
            try
            {
                File.Delete(zip_FILE_Path);
            }
            catch (Exception ex)
            {
                Loger.Show(ex.Message);
            }
        }
            #endregion

        /// <summary>
        /// Turns the byte count num into a fraction of m_PacketSize for both the tip and the
        /// progress callback. The add argument only triggers an extra log line when it equals
        /// 409600.
        /// </summary>
        private void OnUnZipProgress(int num, int add)
        {
            if (add == 409600)
            {
                UnityEngine.Debug.Log(num + ":" + add);
            }
            if (loadProgress != null)
            {
                float size = ((float)num / (float)m_PacketSize);
                UpdateLoadingTip("正在解压资源" + (int)(size * 100) + "%...");
                loadProgress((float)num / (float)m_PacketSize);
            }
        }

        /// <summary>
        /// Ends the update. It calls the completion callback if one was registered, otherwise it
        /// shows a failure tip. In both cases it destroys the handler object, which runs OnDestroy.
        /// </summary>
        void UpdateDone()
        {
            Debug.Log("Versionor Update Done !\n");
            if (loaded != null)
            {
                loaded();
            }
            else
            {
                UpdateLoadingTip("启动加载场景 失败");
                Debug.Log("Loaded is null !\n");
            }
            GameObject.Destroy(this.gameObject);
        }

        /// <summary>
        /// 检查版本 判断是否需要更新
        /// </summary>
        bool CheckVersion()
        {
            // Parses only the first line of the version file as an integer. An unreadable or
            // non-numeric line sets the local version to 0. A missing file or any mismatch returns
            // false, which means an update is needed; a file holding exactly m_ServerVersion
            // returns true.
            string path = Application.persistentDataPath + "/DDAVersion.txt";
            if (File.Exists(path))
            {
                //存在比较大小判断是否需要更新
                StreamReader streamReader = null;
                try
                {
                    streamReader = File.OpenText(path);
                    string line;
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        m_LocalVersion = int.Parse(line);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    m_LocalVersion = 0;
                    Debug.Log(ex);
                }
                finally
                {
                    if (streamReader != null)
                    {
                        streamReader.Close();
                    }
                }

                Debug.Log("当前版本号：" + m_LocalVersion);
                if (this.m_ServerVersion == this.m_LocalVersion)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        #region 判断资源是是否需要更新

        /// <summary>
        /// 检验更新包
        /// </summary>
        /// <param name="done"></param>
        /// <param name="size"></param>
        /// <param name="progress">进度 0-1</param>
        public static void Check(Action done, Action<float> size, Action<float> progress, Action<string> UpdateLoadingTip)
        {
            // Callbacks are attached only inside this null check, so a call made while a handler
            // already exists drops its callbacks. The done callback is added with += while
            // progress and tip replace the previous values.
            if (handle == null)
            {
                handle = new GameObject("VersionHandler");
                handle.GetComponentForce<Versionor>();
                if (UpdateLoadingTip != null)
                {
                    handle.GetComponentForce<Versionor>().UpdateLoadingTip = UpdateLoadingTip;
                }
                if (done != null)
                {
                    handle.GetComponentForce<Versionor>().loaded += done;
                }
                if (size != null)
                {
					// The size callback gets a value computed by MathExtend.CalSize from this
					// fixed byte count, not from m_PacketSize.
					float nsize = MathExtend.CalSize(16643705);
					size(nsize);
                }
                if (progress != null)
                {
                    handle.GetComponentForce<Versionor>().loadProgress = progress;
                }
            }
        }
        #endregion

        #endregion

    }
}
