using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.CsvImport;

namespace DomainServices.Interfaces.Administration.CsvImport;

/// <summary>
/// Defines interface for CsvImportService.
/// </summary>
public interface ICsvImportService
{
    /// <summary>
    /// Loads data from file for preview.
    /// </summary>
    Task<LoadCsvFileForPreviewResultContract> LoadFileForPreview(LoadCsvFileContract loadCsvFileContract);

    /// <summary>
    /// Imports data from file.
    /// </summary>
    Task<ImportCsvFileResultContract> ImportFile(ImportCsvFileContract importCsvFileContract);

    /// <summary>
    /// Creates CSV template.
    /// </summary>
    Task<byte[]> CsvTemplate(CsvImportObjectTypeEnum csvImportObjectTypeEnum);

    /// <summary>
    /// Creates CSV export.
    /// </summary>
    Task<byte[]> CsvExport(CsvImportObjectTypeEnum csvImportObjectTypeEnum, Guid? parentId = null);

    /// <summary>
    /// Loads xml file.
    /// </summary>
    Task<LoadCsvFileForPreviewResultContract> LoadXmlFileForPreview(LoadCsvFileContract contract);

    /// <summary>
    /// Imports xml file.
    /// </summary>
    Task<ImportCsvFileResultContract> ImportXmlFile(ImportCsvFileContract contract);
}
