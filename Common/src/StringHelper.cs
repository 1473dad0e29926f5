using System;
using System.Text;

namespace Common
{
    public static class StringHelper
    {
        /// <summary>
        /// Gets the size of the string in kilobytes.
        /// </summary>
        /// <remarks>
        /// Assuming that the strings contain non-Latin characters
        /// </remarks>
        /// <param name="input">The input.</param>
        public static int GetStringSizeInKilobytes(string input)
        {
            // In the case of the used system, unicode characters take up more space.
            int bytesCount = Encoding.Unicode.GetByteCount(input);
            // UTF-16 counts two bytes per character, e.g. 1,000 characters give 2,000 bytes and
            // round to 2 KB.
            return BytesToKilobytes(bytesCount);
        }

        /// <summary>
        /// Bytes to kilobytes.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        private static int BytesToKilobytes(int bytes)
        {
            // Rounds to nearest rather than up, so anything under 512 bytes reports 0.
            return (int)Math.Round(bytes / (decimal)1024);
        }

        /// <summary>
        /// Lowers only an upper-case first letter, e.g. "Name" becomes "name"; null and empty come
        /// back unchanged.
        /// </summary>
        public static string FirstCharToLowerCase(this string str)
        {
            if (!String.IsNullOrEmpty(str) && Char.IsUpper(str[0]))
                return str.Length == 1 ? Char.ToLower(str[0]).ToString() : Char.ToLower(str[0]) + str.Substring(1, str.Length - 1);

            return str;
        }
    }
}
