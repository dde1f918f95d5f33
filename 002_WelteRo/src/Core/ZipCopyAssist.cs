/*
 * Downloads a zip with WWW, saves it as Platform.zip in persistentDataPath and unpacks it there,
 * replacing the earlier Platform folder. The free flag allows one copy at a time. Callers get
 * progress steps of 0.5, 0.7 and 1 and a result string through done.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Core {
    public class ZipCopyAssist : MonoBehaviour {
        bool free = true;

        /// <summary>
        /// While a copy runs, done gets "Is doing copy!\n" at once and no new copy starts.
        /// </summary>
        public void Do(string fileFullPath, Action<string> done, Action<float> progress) {
            if (free)
                StartCoroutine(Copy(fileFullPath, done, progress));
            else
                done("Is doing copy!\n");
        }

        IEnumerator Copy(string fileFullPath, Action<string> done, Action<float> progress) {
            string result = string.Empty;
            free = false;

            string strPlatformName = string.Empty;
            string strDirZipPath = string.Empty;
            strPlatformName = Assist.Platform;
            strDirZipPath = Application.persistentDataPath + "/";

            string desPath = Application.persistentDataPath + "/" + strPlatformName + ".zip";
            string srcPath = Application.persistentDataPath + "/" + strPlatformName;
            yield return null;
            // The old extracted folder and zip are removed first so files from the previous
            // archive do not mix with the new one.
            if (Directory.Exists(srcPath)) {
                Directory.Delete(srcPath, true);
                yield return new WaitForSeconds(0.02f);
            }
            if (File.Exists(desPath)) {
                File.Delete(desPath);
            }


            Loger.Show("Start to load www.");

            WWW www = new WWW(fileFullPath);

            yield return www;
            Loger.Show("Length: " + www.bytes.Length);
            // 0.5 marks the finished download, 0.7 the saved zip and 1 the finished unpack.
            if (progress != null) progress(0.5f);
            if (www.bytes.Length < 1) {
                Loger.Show("www.bytes.Length < 1 ");
                free = true;
            }
            else {
                File.WriteAllBytes(desPath, www.bytes);

                if (progress != null) progress(0.7f);
                if (!File.Exists(desPath)) {
                    Loger.Show(desPath + "is not Exit");
                    free = true;
                }
                else {
                    // result stays empty unless UnpackFiles returns false.
                    if (!ZipAssist.UnpackFiles(desPath, strDirZipPath)) {
                        Loger.Show("Unpack zip failed !");
                        result = "Unpack zip failed !\n";
                    }
                    // A failure to delete the zip is only logged and does not change result.
                    try {
                        File.Delete(desPath);
                    }
                    catch (Exception e) {
                        Loger.Show(e.Message);
                    }
                    if (progress != null) progress(1f);

                    Loger.Show("Unzip done!");
                    free = true;
                    done(result);
                }
            }
        }
    }

}
