/*
 * Stand-in for Chilkat's Zip class (the library is not served here): only the members the updater
 * calls. UnlockComponent always refuses, since no key is made; the unpacking itself is handed on to
 * System.IO.Compression.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Chilkat
{
    public class Zip
    {
        string _zipPath;

        public string LastErrorText { get; private set; } = "";

        public bool UnlockComponent(string unlockCode)
        {
            LastErrorText = "Unlock code not accepted.";
            return false;
        }

        public bool OpenZip(string zipPath)
        {
            try
            {
                using (ZipFile.OpenRead(zipPath)) { }
                _zipPath = zipPath;
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        // Unpacks the opened zip under dirPath, overwriting files; returns the count of files
        // unpacked, or -1 on failure.
        public int Unzip(string dirPath)
        {
            try
            {
                int count = 0;
                using (ZipArchive archive = ZipFile.OpenRead(_zipPath))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        string target = Path.Combine(dirPath, entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        if (entry.Name.Length == 0)
                            continue;
                        entry.ExtractToFile(target, true);
                        count++;
                    }
                }
                return count;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return -1;
            }
        }
    }
}
