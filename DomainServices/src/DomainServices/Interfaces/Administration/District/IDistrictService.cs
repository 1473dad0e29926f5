/*
 * District service built from the shared synchronized, add, edit, export, import and uniqueness
 * contracts, all typed with DistrictFormInputContract and with ListIdsContract as the
 * synchronization id list. It adds reads for all districts and lookups by name or id.
 */
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.District;

/// <summary>
/// Service for working with districts.
/// </summary>
public interface IDistrictService :
    ISynchronizedAdministrativeEntityService<DistrictFormInputContract, DistrictFormInputContract, ListIdsContract>,
    IAddableEntityService<DistrictFormInputContract>,
    IEditableEntityService<DistrictFormInputContract>,
    IExportableEntityService<DistrictFormInputContract>,
    IImportableEntityService<DistrictFormInputContract>,
    IUniqueEntityService
{
    Task<List<DistrictContract>> GetAll();

    /// <summary>
    /// The result is a nullable Guid, so a name that matches no district can be reported without an
    /// id.
    /// </summary>
    Task<Guid?> GetIdByNameAsync(string name);

    /// <summary>
    /// Synchronous existence check by id, unlike the other members.
    /// </summary>
    bool Any(Guid id);

    Task<DistrictContract> GetByName(string name);
}
