/*
 * Maps one entity field for an import, with a default value and per-value mappings.
 */
namespace DomainServices.Contracts.Administration.CsvImport;

public class FieldMappingContract
{
    public string EntityFieldName { get; set; }
    public string DefaultValue { get; set; }
    public List<AvailableValueMappingContract> AvailableValuesMapping { get; set; }
}
