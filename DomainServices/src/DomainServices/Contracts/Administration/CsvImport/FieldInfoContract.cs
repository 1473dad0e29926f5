/*
 * Describes one entity field that a CSV import can map to: its name, display name, type, whether
 * it is required, and any fixed set of accepted values.
 */
using Common.Enums;

namespace DomainServices.Contracts.Administration.CsvImport;

public class FieldInfoContract
{
    public string FieldName { get; set; }
    public string FieldDisplayName { get; set; }
    public bool IsRequired { get; set; }

    /// <summary>
    /// Available values can have this form in case MappedValues is used
    /// id | fieldValues (example: id | "active;closed");[id]_unknown
    /// </summary>
    public List<AvailableValueInfoContract> AvailableValues { get; set; }
    
    public bool ShouldUseAvailableValuesMapping { get; set; }
    public CsvFieldTypeEnum FieldType { get; set; }

    public FieldInfoContract()
    {
    }

    /// <summary>
    /// isMandatory sets IsRequired, and fieldType defaults to the enum's zero value.
    /// </summary>
    public FieldInfoContract(
        string fieldName,
        string fieldDisplayName,
        CsvFieldTypeEnum fieldType = default,
        bool isMandatory = false,
        List<AvailableValueInfoContract> availableValues = null)
    {
        FieldName = fieldName;
        FieldDisplayName = fieldDisplayName;
        IsRequired = isMandatory;
        AvailableValues = availableValues;
        FieldType = fieldType;
        // The presence of a list switches mapping on, even when the list is empty, while null
        // leaves mapping off.
        ShouldUseAvailableValuesMapping = availableValues != null;
    }
}
