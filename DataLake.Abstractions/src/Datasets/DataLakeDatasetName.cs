/*
 * Checks dataset names against a lower-case rule. "orders-v2" passes, while "Orders", "-orders"
 * and "orders_v2" fail, and null or empty names are rejected before matching.
 */
using System.Text.RegularExpressions;

namespace DataLake.Abstractions.Datasets;

public static partial class DataLakeDatasetName
{
    public const string RuleDescription = "Dataset names must be lower case and may contain letters, digits and dashes, starting with a letter or digit.";

    public static bool IsValid(string name) => !string.IsNullOrEmpty(name) && Pattern().IsMatch(name);

    [GeneratedRegex("^[a-z0-9][a-z0-9-]*$", RegexOptions.CultureInvariant)]
    private static partial Regex Pattern();
}
