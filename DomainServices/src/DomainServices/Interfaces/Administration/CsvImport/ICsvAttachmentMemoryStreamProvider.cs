/*
 * Declares how a MemoryStream is produced from CSV headers and records, using field mappings and a
 * CsvConfigurationWithFieldMappings; it is visible only inside this assembly.
 */
using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Services.Administration.CsvImport;

namespace DomainServices.Interfaces.Administration.CsvImport;

internal interface ICsvAttachmentMemoryStreamProvider
{
    MemoryStream GetWithAppliedAvailableValuesMapping(List<FieldMappingContract> fieldMappings, CsvConfigurationWithFieldMappings csvConfiguration, List<string> headers, List<object> records);
}
