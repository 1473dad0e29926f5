/*
 * Static helpers for hashing a file name and for emptying or deleting directories.
 * CalculateHashForFileName UTF-8-encodes the name, hashes it with SHA-512 and returns 128
 * lowercase hex characters. CleanDirectory removes every subdirectory tree but leaves files in the
 * top directory. RemoveDirectory deletes the whole tree, and only if it exists.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MiviZo.OfflineMapsServer.Common
{
    public class OfflineMapsServerDirectoryHelper
    {
        private static string GetHashStringFromBytes(byte[] bytes)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // "x2" writes two lowercase hex digits per byte (10 becomes "0a"), so a 64-byte
                // hash yields 128 characters.
                sb.Append(bytes[i].ToString("x2"));
            }
            return sb.ToString();
        }

        public static string CalculateHashForFileName(string fileName)
        {
            byte[] fileNameArray = Encoding.UTF8.GetBytes(fileName);

            SHA512Managed sha512 = new SHA512Managed();
            byte[] hashArray = sha512.ComputeHash(fileNameArray);

            return GetHashStringFromBytes(hashArray);
        }
        public static void CleanDirectory(string directoryPath)
        {
            // A directory that does not exist makes GetDirectories throw.
            DirectoryInfo dirInfo = new DirectoryInfo(directoryPath);

            DirectoryInfo[] subDirectories = dirInfo.GetDirectories();
            foreach (var dir in subDirectories)
            {
                dir.Delete(true);
            }
        }

        public static void RemoveDirectory(string directoryPath)
        {
            if (Directory.Exists(directoryPath))
            {
                Directory.Delete(directoryPath, true);
            }
        }
        public OfflineMapsServerDirectoryHelper() { }
    }
}
