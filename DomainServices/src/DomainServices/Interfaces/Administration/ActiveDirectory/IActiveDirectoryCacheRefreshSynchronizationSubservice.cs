/*
 * Publishes events that mirror the cache subservice's operations: deleting a site's users or
 * groups and adding batches of them. Each event carries a date and a site id.
 * BeginEventTransaction returns an IEventTransactionScope from the internal events namespace.
 */
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Interfaces.Synchronization.Internal.Events;

namespace DomainServices.Interfaces.Administration.ActiveDirectory
{
    public interface IActiveDirectoryCacheRefreshSynchronizationSubservice
    {
        Task PublishDeleteUsersCacheEvent(DateTime dateDeleted, Guid siteId);

        Task PublishDeleteGroupsCacheEvent(DateTime dateDeleted, Guid siteId);

        Task PublishAddManyGroupsCacheEvent(ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryGroupAddContract> addContract, DateTime dateInserted, Guid siteId);

        Task PublishAddManyUsersCacheEvent(ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryUserAddContract> addContract, DateTime dateInserted, Guid siteId);

        IEventTransactionScope BeginEventTransaction();
    }
}
