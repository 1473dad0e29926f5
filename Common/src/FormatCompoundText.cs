/*
 * Joins the non-null, non-empty strings with a separator and can wrap the result in parentheses,
 * so (", ", true, "a", null, "", "b") gives "(a, b)".
 */
namespace Common
{
    using System;
    using System.Linq;

    public static class FormatCompoundText
    {
        public static string Format(string separator, bool addBrackets, params string[] values)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            var list = values.Where(s => !string.IsNullOrEmpty(s)).ToList();
            var joined = string.Join(separator, list);
            // The brackets are skipped when nothing remains, so all-empty input returns "" rather
            // than "()".
            if (addBrackets && !string.IsNullOrEmpty(joined))
            {
                joined = "(" + joined + ")";
            }

            return joined;
        }
    }
}
