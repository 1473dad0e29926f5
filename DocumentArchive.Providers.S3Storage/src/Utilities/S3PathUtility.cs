/*
 * Path helpers for S3 object keys that mirror System.IO.Path lookups but always use '/' as the
 * separator. Each method first passes its input through NormalizePath, which turns backslashes
 * into slashes and trims slashes from both ends. The lookups then split on the last remaining '/'
 * and, for file names, on the last '.'. Null, empty or slash-only input yields an empty string,
 * and repeated inner slashes such as "a//b" are kept as they are.
 */
using System.Linq;

namespace DocumentArchive.Providers.S3Storage.Utilities;

/// <summary>
/// S3 路徑處理輔助類別
/// </summary>
public static class S3PathUtility
{
    /// <summary>
    /// 標準化路徑（統一使用 / 作為分隔符）
    /// </summary>
    /// <param name="path">路徑</param>
    /// <param name="trimSlashes">是否修剪頭尾斜線</param>
    /// <returns>標準化後的路徑</returns>
    public static string NormalizePath(string? path, bool trimSlashes = true)
    {
        if (string.IsNullOrEmpty(path))
            return string.Empty;

        // 替換所有反斜線為正斜線
        string normalized = path.Replace("\\", "/");

        // 修剪頭尾斜線
        if (trimSlashes)
        {
            // Trim removes every leading and trailing slash, so "\\docs\\a.txt/" becomes
            // "docs/a.txt".
            normalized = normalized.Trim('/');
        }

        return normalized;
    }

    /// <summary>
    /// 標準化目錄路徑（確保以 / 結尾）
    /// </summary>
    /// <param name="path">路徑</param>
    /// <returns>標準化後的目錄路徑（以 / 結尾）</returns>
    public static string NormalizePrefix(string? path)
    {
        string normalized = NormalizePath(path);
        // For example, "x\\y" becomes "x/y/", while empty or slash-only input stays empty rather
        // than becoming "/".
        return string.IsNullOrEmpty(normalized) ? string.Empty : $"{normalized}/";
    }

    /// <summary>
    /// 組合路徑片段
    /// </summary>
    /// <param name="segments">路徑片段</param>
    /// <returns>組合後的路徑</returns>
    public static string CombinePath(params string[] segments)
    {
        if (segments == null || segments.Length == 0)
            return string.Empty;

        // Null and empty segments are dropped before normalizing, and segments that normalize to
        // empty, such as "/", are dropped after. So CombinePath("/root/", "/", "a\\b.txt") gives
        // "root/a/b.txt" with no doubled slash.
        var normalizedSegments = segments
            .Where(s => !string.IsNullOrEmpty(s))
            .Select(s => NormalizePath(s))
            .Where(s => !string.IsNullOrEmpty(s))
            .ToArray();

        return string.Join("/", normalizedSegments);
    }

    /// <summary>
    /// 取得路徑的最後一段（類似 Path.GetFileName）
    /// </summary>
    /// <param name="path">路徑</param>
    /// <returns>最後一段路徑名稱</returns>
    public static string GetDirectoryName(string path)
    {
        string normalized = NormalizePath(path);
        if (string.IsNullOrEmpty(normalized))
            return string.Empty;

        // Returns the text after the last slash, so "a/b/c.txt" gives "c.txt", and a single
        // segment is returned whole.
        int lastSlashIndex = normalized.LastIndexOf('/');
        return lastSlashIndex >= 0 ? normalized.Substring(lastSlashIndex + 1) : normalized;
    }

    /// <summary>
    /// 取得路徑的父路徑（類似 Path.GetDirectoryName）
    /// </summary>
    /// <param name="path">路徑</param>
    /// <returns>父路徑</returns>
    public static string GetParentPath(string path)
    {
        string normalized = NormalizePath(path);
        if (string.IsNullOrEmpty(normalized))
            return string.Empty;

        int lastSlashIndex = normalized.LastIndexOf('/');
        // Trimming leaves no slash at index 0, so any slash found splits off the parent: "a/b/c"
        // gives "a/b", and a single segment gives an empty string.
        return lastSlashIndex > 0 ? normalized.Substring(0, lastSlashIndex) : string.Empty;
    }

    /// <summary>
    /// 取得路徑的檔案名稱（不含副檔名，類似 Path.GetFileNameWithoutExtension）
    /// </summary>
    /// <param name="path">路徑</param>
    /// <returns>檔案名稱（不含副檔名）</returns>
    public static string GetFileNameWithoutExtension(string path)
    {
        string normalized = NormalizePath(path);
        if (string.IsNullOrEmpty(normalized))
            return string.Empty;

        // 先取得檔案名稱
        int lastSlashIndex = normalized.LastIndexOf('/');
        string fileName = lastSlashIndex >= 0 ? normalized.Substring(lastSlashIndex + 1) : normalized;

        // 移除副檔名
        int lastDotIndex = fileName.LastIndexOf('.');
        // A dot at index 0 is not taken as an extension separator, so ".env" stays ".env" and
        // "a.tar.gz" gives "a.tar".
        return lastDotIndex > 0 ? fileName.Substring(0, lastDotIndex) : fileName;
    }

    /// <summary>
    /// 取得路徑的副檔名（類似 Path.GetExtension）
    /// </summary>
    /// <param name="path">路徑</param>
    /// <returns>副檔名（包含點號，如 .txt）</returns>
    public static string GetExtension(string path)
    {
        string normalized = NormalizePath(path);
        if (string.IsNullOrEmpty(normalized))
            return string.Empty;

        // 先取得檔案名稱
        int lastSlashIndex = normalized.LastIndexOf('/');
        string fileName = lastSlashIndex >= 0 ? normalized.Substring(lastSlashIndex + 1) : normalized;

        // 取得副檔名
        int lastDotIndex = fileName.LastIndexOf('.');
        // Here a dot at index 0 does count, so ".env" gives ".env" and "a.tar.gz" gives ".gz"; a
        // name with no dot gives an empty string.
        return lastDotIndex >= 0 ? fileName.Substring(lastDotIndex) : string.Empty;
    }

    /// <summary>
    /// 取得路徑的目錄部分（不含檔案名）
    /// </summary>
    /// <param name="path">路徑</param>
    /// <returns>目錄路徑</returns>
    public static string GetDirectoryPath(string path)
    {
        string normalized = NormalizePath(path);
        if (string.IsNullOrEmpty(normalized))
            return string.Empty;

        int lastSlashIndex = normalized.LastIndexOf('/');
        // Gives the same result as GetParentPath: "x/y.txt" gives "x", and "y.txt" gives an empty
        // string.
        return lastSlashIndex > 0 ? normalized.Substring(0, lastSlashIndex) : string.Empty;
    }
}
