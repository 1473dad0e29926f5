/*
 * Asynchronously supplies the field descriptions for a given CSV import object type, and a list of
 * available values for resource types.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.CsvImport;

namespace DomainServices.Interfaces.Administration.CsvImport;

internal interface ICsvImportEntityFieldsLoaderService
{
    Task<List<FieldInfoContract>> GetEntityFields(CsvImportObjectTypeEnum csvImportObjectType);

    Task<List<AvailableValueInfoContract>> GetResourceTypesForResource();
}
