/*
 * Case-insensitive substring checks on URL text; null or empty input gives false.
 */
namespace Common
{
    public static class UrlHelper
    {
        public static bool IsUrlHttps(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }


            // Matches "https" anywhere in the text, not only as a scheme.
            return url.ToLower().Contains("https");
        }

        public static bool HasProtocolDefined(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            // Any text containing "https" also contains "http", so the first test alone decides.
            return url.ToLower().Contains("http") || url.ToLower().Contains("https");
        }
    }
}
