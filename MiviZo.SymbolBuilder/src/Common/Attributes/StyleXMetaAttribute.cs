/*
 * Carries three StyleX strings for an enum field: a description, a dictionary name and a file
 * matcher; the constructor takes dictionaryName before fileMatcher.
 */
namespace MiviZo.SymbolBuilder.Common.Attributes;

[AttributeUsage(AttributeTargets.Field)]
public sealed class StyleXMetaAttribute : Attribute
{
    public string Description { get; }
    public string FileMatcher { get; }
    public string DictionaryName { get; }

    public StyleXMetaAttribute(string description, string dictionaryName, string fileMatcher)
    {
        Description = description;
        FileMatcher = fileMatcher;
        DictionaryName = dictionaryName;
    }
}
