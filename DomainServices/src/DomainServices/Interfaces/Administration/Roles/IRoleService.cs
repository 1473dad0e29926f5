/*
 * Declares the role service, using RoleFormInputContract for synchronized administration, add and
 * edit, and RoleImportContract for export. It passes RoleDeleteContract as the third synchronized
 * type argument, where other services here pass ListIdsContract.
 */
using Common.Enums;
using Common.Roles;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.Roles;

public interface IRoleService :
    ISynchronizedAdministrativeEntityService<RoleFormInputContract, RoleFormInputContract, RoleDeleteContract>,
    IAddableEntityService<RoleFormInputContract>, IEditableEntityService<RoleFormInputContract>, IUniqueEntityService,
    IExportableEntityService<RoleImportContract>
{
    /// <summary>
    /// Synchronous; isDeleted defaults to false.
    /// </summary>
    List<RoleGridContract> GetAll(bool isDeleted = false);
    Task<List<RoleGridContract>> GetRolesByDepartments(bool isDeactivated);
    Task<RoleFormContract> GetForm();
    Task<RoleFormContract> GetEditForm(Guid id);
    Task<OperationResultContract> TestMailConnection(TestRoleInboxConnectionContract connectionContract);
    Task<RoleGridContract?> GetByIdAsync(Guid userId);
    /// <summary>
    /// Takes a ListIdsContract, not the RoleDeleteContract used in the synchronized contract.
    /// </summary>
    Task<OperationResultContract> RestoreRoles(ListIdsContract restoreContract);
    Task<Guid?> GetIdByNameAsync(string name);
    bool Any(Guid id);
}
