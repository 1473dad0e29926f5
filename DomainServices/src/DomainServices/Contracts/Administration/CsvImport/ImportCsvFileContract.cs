/*
 * Extends the file load request with field mappings, import options and an optional parent id.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.CsvImport;

public class ImportCsvFileContract : LoadCsvFileContract
{
    public List<FieldMappingContract> FieldMappings { get; set; }
    public bool ImportOnlyCorrectItems { get; set; }
    public bool OverwriteExistingItems { get; set; }
    public Guid? ParentId { get; set; }
}
