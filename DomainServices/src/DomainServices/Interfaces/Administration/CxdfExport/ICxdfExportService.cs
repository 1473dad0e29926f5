using DomainServices.Contracts.Administration.CxdfExport;

namespace DomainServices.Interfaces.Administration.CxdfExport;

/// <summary>
/// Service that controls the exports.
/// </summary>
public interface ICxdfExportService
{
    /// <summary>
    /// Exports to a CXDF format.
    /// </summary>
    Task<byte[]> Export(List<CxdfExportSelectedTreeItemContract> selectedImportSections);

    /// <summary>
    /// Gets the export tree.
    /// </summary>
    Task<CxdfExportTreeContract> GetExportTree();

    /// <summary>
    /// Gets the reset DB structure tree.
    /// </summary>
    Task<CxdfExportTreeContract> GetResetDbStructureTreeAsync();
}
