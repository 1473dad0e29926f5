/*
 * Maintains the directory cache. Deletions are per site, for users or groups, and additions are
 * bulk, taking a batch contract of users or groups. The add methods take no site id, and
 * UpdateUsersNames takes no arguments at all.
 */
using DomainServices.Contracts.Administration.ActiveDirectorySettings;

namespace DomainServices.Interfaces.Administration.ActiveDirectory
{
    public interface IActiveDirectoryCacheRefreshSubservice
    {
        Task DeleteUserCache(Guid siteId);

        Task DeleteGroupCache(Guid siteId);

        Task UpdateUsersNames();

        Task AddUserCache(ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryUserAddContract> contract);

        Task AddGroupCache(ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryGroupAddContract> contract);
    }
}
