/*
 * Small string helpers for file extensions: they build a wildcard search pattern, read an
 * extension in lower case, and pick a response content type from a path.
 */
using System.IO;

namespace MiviZo.OfflineMapsServer.Common
{
    public static class FileExtensionHelper
    {
        public static string GetFileExtensionSearchPattern(string fileExtension)
        {
            // The extension is expected to include its dot, so ".vtpk" gives "*.vtpk".
            return "*" + fileExtension;
        }

        public static string GetFileExtensionFromFileName(string fileNameWithExtension)
        {
            return Path.GetExtension(fileNameWithExtension)?.ToLower();
        }

        public static string GetMimeTypeFromFilePath(string filePath)
        {
            var fileExtension = Path.GetExtension(filePath);

            // The comparison is case-sensitive, so ".JSON" falls through to the binary type.
            if (fileExtension == ".json")
                return "text/plain";

            return "application/octet-stream";
        }
    }
}
