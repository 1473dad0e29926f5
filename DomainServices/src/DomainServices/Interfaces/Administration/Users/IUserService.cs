/*
 * Covers user administration: lookups by id and name, grid and active-user queries, edit and local
 * forms, add, edit, state update, bulk delete and restore, and uniqueness checks. It builds on the
 * shared uniqueness contract and on export over UserImportContract. Add, Edit and UpdateState each
 * take a fromEvent flag, which defaults to false, and an optional timestamp, so callers can leave
 * out both.
 */
using Contracts.Administration.Users;
using DomainServices.Contracts.Administration.ActiveUsers;
using DomainServices.Contracts.Administration.ActiveUsers.Grid;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using Common.Enums;
using DomainServices.Contracts.Import;

namespace DomainServices.Interfaces.Administration.Users
{
    public interface IUserService : IUniqueEntityService, IExportableEntityService<UserImportContract>
    {
        Task<UserContract> GetByIdAsync(Guid userId);
        /// <summary>
        /// Returns a nullable Guid, so callers must handle a name with no match.
        /// </summary>
        Task<Guid?> GetIdByNameAsync(string name);
        Task<PaginatedUserList> GetManyForUserGrid(GetUsersFilterContract filter);
        Task<List<ActiveUserGridContract>> GetActiveUsers(ActiveUsersFilterContract filter);
        Task<Guid?> GetDefaultForImport();
        Task<OperationResultContract> RemoveUserSession(Guid userId);
        Task<AddOperationResultContract> Add(UserFormInputContract addContract, bool fromEvent = false, DateTime? dateAdded = null);
        Task<OperationResultContract> Edit(UserFormInputContract editContract, bool fromEvent = false, DateTime? dateModified = null);
        Task<UserFormContract> GetEditForm(Guid id);
        Task<UserFormContract> GetLocalEditForm(Guid id);
        Task<UserFormContract> GetForm();
        /// <summary>
        /// This is the only synchronous member here, and it returns a plain bool.
        /// </summary>
        bool Any(Guid id);
        Task<UserFormContract> GetLocalForm();
        Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateModified = null);
        Task<OperationResultContract> RestoreUsers(ListIdsContract restoreContract);
        Task<bool> ValidateActiveDirectoryLoginExists(Guid? userId, string activeDirectoryLogin);
        Task<bool> IsUnique(UserUniquenessCheckContract inputContract);
        Task<List<BaseEntityContract>> GetNames(IEnumerable<Guid> userIds);
        Task<OperationResultContract> UpdateState(UserFormInputContract editContract, bool fromEvent = false, DateTime? dateModified = null);
        /// <summary>
        /// Takes initials, not an id, for the user to leave out of the email check.
        /// </summary>
        Task<bool> IsEmailAlreadyInUse(string excludeUserInitials, string email);
        Task AddDepartmentsAndRoles(UserFormInputContract contractContract);
    }
}
