using System.IO;
using System.Threading.Tasks;

namespace Common
{
    public static class FileHelper
    {
        /// <summary>
        /// Reads a file content.
        /// 
        /// Returns an empty array if path points to a folder or doesn't exist.
        /// </summary>
        /// <param name="absolutePath"></param>
        /// <returns></returns>
        public static async Task<byte[]> ReadFileContentSafely(string absolutePath)
        {
            // File.Exists is false for folders, missing paths and paths the caller may not read.
            // The file can still vanish before it is read, and the read will then throw.
            if (!File.Exists(absolutePath))
                return new byte[] { };

            return await File.ReadAllBytesAsync(absolutePath);
        }
    }
}
