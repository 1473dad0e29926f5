/*
 * Formats a byte count in 1024-based units up to TB with at most two decimals, so 1536 gives "1.5
 * KB".
 */
namespace Common
{
    public static class FileSizeHelper
    {
        public static string GetFileSizeAsString(double size)
        {
            string[] sizes = { "B", "KB", "MB", "GB", "TB" };
            int order = 0;
            while (size >= 1024 && order < sizes.Length - 1)
            {
                order++;
                size = size / 1024;
            }
            return $"{size:0.##} {sizes[order]}";
        }
    }
}
