/*
 * City service built from the shared synchronized, add, edit, export, import and uniqueness
 * contracts, all typed with CityFormInputContract and with ListIdsContract as the synchronization
 * id list. It adds a single read returning all cities.
 */
using Contracts.Administration.City;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.District;

/// <summary>
/// Service for working with Cities.
/// </summary>
public interface ICitiesService :
    ISynchronizedAdministrativeEntityService<CityFormInputContract, CityFormInputContract, ListIdsContract>,
    IAddableEntityService<CityFormInputContract>,
    IEditableEntityService<CityFormInputContract>,
    IExportableEntityService<CityFormInputContract>,
    IImportableEntityService<CityFormInputContract>,
    IUniqueEntityService
{
    Task<List<CitiesContract>> GetAll();
}
