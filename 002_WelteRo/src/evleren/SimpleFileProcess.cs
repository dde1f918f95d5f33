using System.IO;

namespace evleren
{
    // Small file helpers for saved local data.
    public static class SimpleFileProcess
    {
        public static void DeleteFile(string fullPath)
        {
            if (File.Exists(fullPath))
                File.Delete(fullPath);
        }
    }
}
