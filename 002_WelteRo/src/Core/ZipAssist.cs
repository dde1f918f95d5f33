/*
 * Zips a directory tree and extracts zip archives with SharpZipLib. Both methods rethrow any
 * exception, so UnpackFiles either returns true or throws.
 */
using UnityEngine;
using System.IO;
using System;
using ICSharpCode.SharpZipLib.Zip;

namespace Core {
    public class ZipAssist {
        public static void PackFiles(string filename, string directory) {
            try {
                FastZip fz = new FastZip();
                fz.CreateEmptyDirectories = true;
                // Recursive, with an empty file filter; CreateEmptyDirectories keeps empty folders
                // in the archive.
                fz.CreateZip(filename, directory, true, string.Empty);
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// dir is joined to entry names by plain concatenation, so it needs a trailing separator;
        /// ZipCopyAssist passes persistentDataPath + "/".
        /// </summary>
        public static bool UnpackFiles(string file, string dir) {
            bool ret = false;
            try {
                if (!Directory.Exists(dir)) {
                    Directory.CreateDirectory(dir);
                }

                ZipInputStream s = new ZipInputStream(File.OpenRead(file));

                string root = Path.GetFullPath(dir);
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null) {
                    // Entries whose full path resolves outside dir are skipped; e.g. with dir
                    // "/data/", "../x.txt" resolves to "/x.txt", which does not start with
                    // "/data/".
                    if (!IsWithin(root, dir + theEntry.Name)) {
                        continue;
                    }
                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);
                    if (directoryName != string.Empty) {
                        Directory.CreateDirectory(dir + directoryName);
                    }

                    // An entry with an empty file name is a directory entry, which is only created
                    // above.
                    if (fileName != string.Empty) {
                        FileStream streamWriter = File.Create(dir + theEntry.Name);
                        byte[] data = new byte[2048];
                        // Copies the current entry 2048 bytes at a time until Read returns 0 at
                        // the end of that entry.
                        while (true) {
                            int size = s.Read(data, 0, data.Length);
                            if (size > 0) {
                                streamWriter.Write(data, 0, size);
                            }
                            else {
                                break;
                            }
                        }
                        streamWriter.Close();
                    }
                }
                s.Close();
                ret = true;

            }
            catch (Exception) {
                throw;
            }
            return ret;
        }

        private static bool IsWithin(string root, string path) {
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }
    }
}
