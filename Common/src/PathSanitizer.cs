/*
 * Trims surrounding whitespace and replaces each character that the platform rejects in file names
 * or paths with a substitute. The invalid-character sets come from System.IO.Path and differ by
 * operating system.
 */
using System;
using System.Linq;
using System.Text;
using IO = System.IO.Path;

namespace Common
{
    public static class PathSanitizer
    {
        private static readonly char[] invalidFilenameChars = IO.GetInvalidFileNameChars();
        private static readonly char[] invalidPathChars = IO.GetInvalidPathChars();

        /// <summary>
        /// Array.BinarySearch in Sanitize only works on sorted arrays; the field initializers have
        /// already run here.
        /// </summary>
        static PathSanitizer()
        {
            Array.Sort(invalidFilenameChars);
            Array.Sort(invalidPathChars);
        }

        public static string SanitizeFilename(string filename, char replacementChar = '_')
        {
            return Sanitize(filename, invalidFilenameChars, replacementChar);
        }

        public static string SanitizePath(string path, char replacementChar = '_')
        {
            return Sanitize(path, invalidPathChars, replacementChar);
        }

        private static string Sanitize(string input, char[] invalidChars, char replacementChar)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            return input.Trim().Aggregate(
                new StringBuilder(input.Length),
                (sb, c) =>
                {
                    // A negative result means the character is absent. On Windows the file name
                    // "a:b.txt" becomes "a_b.txt".
                    var isValid = Array.BinarySearch(invalidChars, c) < 0;
                    return sb.Append(isValid ? c : replacementChar);
                }
            ).ToString();
        }
    }
}
