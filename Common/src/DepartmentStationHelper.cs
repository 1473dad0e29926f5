/*
 * Builds a display label "abbreviation: name", or just the name when the abbreviation is blank.
 */
namespace Common
{
    public static class DepartmentStationHelper
    {
        public static string GetAbbreviationName(string abbreviation, string name)
        {
            return string.IsNullOrWhiteSpace(abbreviation) ? name : $"{abbreviation}: {name}";
        }
    }
}
