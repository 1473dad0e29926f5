/*
 * Adds department station operations on top of the inherited synchronization, add, edit,
 * uniqueness and export contracts. These cover flat lists and user-filtered trees, form data,
 * lookups and uniqueness checks, moving a station within the hierarchy, upserts from REST API
 * contracts, walks up and down the hierarchy, and email address usage checks.
 */
using MiviZo.RestApi.Contracts.Department;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.DepartmentsStations;

/// <summary>
/// Defines an interface for department stations service.
/// </summary>
public interface IDepartmentStationService :
    ISynchronizedAdministrativeEntityService<DepartmentStationFormInputContract, DepartmentStationFormInputContract, DepartmentsListIdsContract>,
    IAddableEntityService<DepartmentStationFormInputContract>,
    IEditableEntityService<DepartmentStationFormInputContract>,
    IUniqueEntityService,
    IExportableEntityService<DepartmentStationImportContract>
{
    /// <summary>
    /// Gets all department stations.
    /// </summary>
    Task<List<DepartmentsContract>> GetAll();

    Task<List<BaseDepartmentContract>> GetList();

    /// <summary>
    /// Returns an IQueryable rather than a list, so callers can add filters or projections before
    /// the query runs.
    /// </summary>
    Task<IQueryable<DepartmentStation>> GetDepartmentsByUserType();

    Task<List<DepartmentsContract>> GetDepartmentsTreeByUserType();

    Task<DepartmentStationFormContract> GetForm();

    Task<DepartmentStationFormEditContract> GetEditForm(Guid id);

    Task<Guid?> GetIdByNameAsync(string name);

    /// <summary>
    /// Synchronous, unlike the name and abbreviation lookups around it.
    /// </summary>
    bool Any(Guid id);

    /// <summary>
    /// excludeId names a record to leave out of the check, such as the one being edited.
    /// </summary>
    Task<bool> IsExistingName(string name, Guid? excludeId);

    Task<bool> IsExistingAbbreviation(string abbreviation, Guid? excludeId);

    Task<bool> IsExistingExternalId(string externalId, Guid? excludeId);

    /// <summary>
    /// newOrder and dateModified are optional; when left out, newOrder is 0 and dateModified is
    /// null.
    /// </summary>
    Task<DepartmentPlacementChangeResult> ChangeParent(DepartmentStationParentChangeContract contract, int newOrder = 0, DateTime? dateModified = null);

    Task<DepartmentPlacementChangeResult> ChangeOrder(TreeNodeOrderChangeContract contract, DateTime? dateModified = null);

    Task<OperationResultContract> AddUpdateFromAPILogicAsync(DepartmentRestApiContract contract);

    /// <summary>
    /// Walks down from one department; the two GetAllParentDepartments overloads walk up from one
    /// id or from a set of ids.
    /// </summary>
    Task<List<Guid>> GetAllSubDepartmentIds(Guid departmentId);

    Task<List<Guid>> GetAllParentDepartments(Guid departmentId);

    Task<List<Guid>> GetAllParentDepartments(IEnumerable<Guid> departmentIds);

    /// <summary>
    /// Also returns a composable IQueryable for the given user id.
    /// </summary>
    Task<IQueryable<DepartmentStation>> GetDepartmentsForUser(Guid userId);

    /// <summary>
    /// excludeDepartmentId plays the same role as excludeId in the uniqueness checks above.
    /// </summary>
    Task<EmailAddressUsageContract> CheckEmailExists(string email, Guid? excludeDepartmentId);

}
