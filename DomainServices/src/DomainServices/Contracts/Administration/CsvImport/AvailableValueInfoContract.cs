/*
 * Carries one selectable value for a CSV import column, its label, an optional alternate label and
 * a flag per label telling whether it is a translation key. The three constructors chain, each
 * setting the fields of the previous one and then adding its own.
 */
namespace DomainServices.Contracts.Administration.CsvImport;

public class AvailableValueInfoContract
{
    public string Value { get; set; }
    public string Name { get; set; }
    public bool ShouldTranslateName { get; set; }
    public string AlternateName { get; set; }
    public bool ShouldTranslateAlternateName { get; set; }
    public string DisplayName { get; set; }

    /// <summary>
    /// Leaves AlternateName and DisplayName null, and ShouldTranslateAlternateName false.
    /// </summary>
    public AvailableValueInfoContract(string value, string name, bool shouldTranslateName)
    {
        this.Value = value;
        this.Name = name;
        this.ShouldTranslateName = shouldTranslateName;
    }

    public AvailableValueInfoContract(string value, string name, bool shouldTranslateName, string alternateName, bool shouldTranslateAlternateName)
        : this(value, name, shouldTranslateName)
    {
        AlternateName = alternateName;
        ShouldTranslateAlternateName = shouldTranslateAlternateName;
    }

    public AvailableValueInfoContract(string value, string name, bool shouldTranslateName, string alternateName, bool shouldTranslateAlternateName, string displayName)
        : this(value, name, shouldTranslateName, alternateName, shouldTranslateAlternateName)
    {
        DisplayName = displayName;
    }
}
