/*
 * String helpers for empty checks and defaults, regex escaping and replacing, first or last
 * occurrence replacement, and URL joining. EscapeSlash, RegexReplace and the default helpers give
 * null or empty input back, or use the default, without touching it. EqualsWhenLoweredAndTrimmed,
 * TrimAndLower, the occurrence replacers and CombineUrls dereference their input and fail on null.
 */
using System;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Security.Principal;
using System.Threading.Tasks;

namespace Common.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// Matches a slash with no backslash right before it; for example, a/b\/c becomes a\/b\/c.
    /// </summary>
    private const string UnescapedSlashRegex = @"(?<!\\)\/";
    private const string EscapedSlash = @"\/";

    public static bool EqualsWhenLoweredAndTrimmed(this string value1, string value2)
    {
        return value1.ToLower().Trim() == value2.ToLower().Trim();
    }

    public static bool IsNullOrEmpty(this string str)
    {
        return string.IsNullOrEmpty(str);
    }

    public static string DefaultIfIsNullOrEmpty(this string str, string defaultValue)
    {
        return str.IsNullOrEmpty() ? defaultValue : str;
    }

    public static async Task<string> DefaultIfIsNullOrEmpty(this string str, Func<Task<string>> provideDefaultValue)
    {
        // The default provider is awaited only when str is null or empty.
        return str.IsNullOrEmpty() ? await provideDefaultValue() : str;
    }

    public static bool IsNullOrWhiteSpace(this string str)
    {
        return string.IsNullOrWhiteSpace(str);
    }

    /// <summary>
    /// Escapes a regex pattern by replacing slashes if not already escaped.
    /// If it's already escaped, nothing is changed.
    /// </summary>
    public static string EscapeSlash(this string path)
    {
        return path.IsNullOrEmpty() ? path : Regex.Replace(path, UnescapedSlashRegex, EscapedSlash);
    }

    public static string RegexReplace(this string input, string pattern, string replacement)
    {
        return input.IsNullOrEmpty() ? input : Regex.Replace(input, pattern, replacement);
    }

    public static bool IsRegexMatch(this string input, string pattern)
    {
        return Regex.IsMatch(input, pattern);
    }

    public static string ReplaceFirstOccurrence(this string text, string search, string replace)
    {
        var i = text.IndexOf(search);

        if (i < 0)
        {
            return text;
        }

        // Example: "a-b-c" with "-" replaced by "+" gives "a+b-c". An empty search matches at
        // index 0, so replace is put in front.
        return text[..i] + replace + text[(i + search.Length)..];
    }

    public static string ReplaceLastOccurrence(this string text, string search, string replace)
    {
        var i = text.LastIndexOf(search);

        if (i == -1)
        {
            return text;
        }

        return text.Remove(i, search.Length).Insert(i, replace);
    }

    public static string TrimAndLower(this string str)
    {
        return str.Trim().ToLower();
    }

    public static string CombineUrls(this string urlA, string urlB)
    {
        // Exactly one slash joins the parts: "root/ " and " /api" give "root/api".
        return urlA.TrimEnd().TrimEnd('/') + "/" + urlB.TrimStart().TrimStart('/');
    }
}
