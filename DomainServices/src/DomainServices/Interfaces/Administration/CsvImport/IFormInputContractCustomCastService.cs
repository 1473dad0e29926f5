using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Contracts.Administration.Resources.Personnel;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Contracts.ObjectManagement;

namespace DomainServices.Interfaces.Administration.CsvImport;

/// <summary>
/// Defines interface for CsvCastService.
/// </summary>
public interface IFormInputContractCustomCastService
{
    /// <summary>
    /// Casts CSV import resource contract to PersonnelFormInputContract.
    /// </summary>
    CsvImportAddEditResourceContractCastResultContract Cast(CsvImportAddEditResourceContract contract, List<ResourceTypeGridContract> resourceTypes, List<AvailableValueInfoContract> availableMappingValuesForResourceType);

    /// <summary>
    /// Casts CSV import personnel contract to PersonnelFormInputContract.
    /// </summary>
    PersonnelFormInputContract Cast(CsvImportPersonnelFormInputContract contract, List<ResourceTypeGridContract> resourceTypes);

    /// <summary>
    /// Casts CSV import landmark object contract to LandmarkObjectInputContract.
    /// </summary>
    LandmarkObjectInputContract Cast(CsvImportLandmarkObjectInputContract contract, List<LandmarkSymbolContract> symbols);

    /// <summary>
    /// Casts CSV import landmark object department contact contract to CSV import landmark object contact contract.
    /// </summary>
    LandmarkObjectContactFormContract Cast(CsvImportLandmarkObjectContactDepartmentFormContract contract, Guid? landmarkObjectId);

    /// <summary>
    /// Casts CSV import landmark object person contact contract to CSV import landmark object contact contract.
    /// </summary>
    LandmarkObjectContactFormContract Cast(CsvImportLandmarkObjectContactPersonFormContract contract, Guid? landmarkObjectId);
}
