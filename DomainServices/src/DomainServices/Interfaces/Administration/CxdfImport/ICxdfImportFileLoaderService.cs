using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Dto;

namespace DomainServices.Interfaces.Administration.CxdfImport;

/// <summary>
/// Defines a service for loading CXDF file.
/// </summary>
public interface ICxdfImportFileLoaderService
{
    /// <summary>
    /// Loads CXDF file.
    /// </summary>
    /// <param name="loadCmdxFileContract">Contract for loading CXDF file.</param>
    /// <param name="onlyMission">Load only mission.</param>
    Task<CxdfDto> LoadData(ImportCxdfFileContract loadCmdxFileContract, bool onlyMission = false);
}
