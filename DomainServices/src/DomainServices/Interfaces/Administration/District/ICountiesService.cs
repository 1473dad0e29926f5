/*
 * County service built from the shared synchronized, add, edit, export, import and uniqueness
 * contracts, all typed with CountyFormInputContract and with ListIdsContract as the
 * synchronization id list. It adds a single read returning all counties.
 */
using Contracts.Administration.Counties;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.District;

/// <summary>
/// Service for working with counties.
/// </summary>
public interface ICountiesService :
    ISynchronizedAdministrativeEntityService<CountyFormInputContract, CountyFormInputContract, ListIdsContract>,
    IAddableEntityService<CountyFormInputContract>,
    IEditableEntityService<CountyFormInputContract>,
    IExportableEntityService<CountyFormInputContract>,
    IImportableEntityService<CountyFormInputContract>,
    IUniqueEntityService
{
    Task<List<CountiesContract>> GetAll();
}
