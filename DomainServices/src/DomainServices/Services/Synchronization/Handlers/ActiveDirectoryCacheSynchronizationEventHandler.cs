/*
 * Applies Active Directory cache events on this node. HandleEvent opens a handler scope for the
 * event's session and runs the base handling. It then picks a cache operation by event type: it
 * wipes the group or user cache of the event's site, or it adds the groups or users carried in the
 * event contract. Any exception is logged and rethrown, so the caller still sees the failure.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.ActiveDirectory;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace DomainServices.Services.Synchronization.Handlers;

public class ActiveDirectoryCacheSynchronizationEventHandler : BaseSynchronizationEventHandler, ISynchronizationEventHandler
{
    protected readonly global::Common.Logging.ILogger logger;
    private readonly IActiveDirectoryCacheRefreshSubservice activeDirectoryCacheRefreshSubservice;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.ActiveDirectoryCache;

    public ActiveDirectoryCacheSynchronizationEventHandler(global::Common.Logging.ILogger logger, IActiveDirectoryCacheRefreshSubservice activeDirectoryCacheRefreshSubservice,ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    {
        this.logger = logger;
        this.activeDirectoryCacheRefreshSubservice = activeDirectoryCacheRefreshSubservice;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    #region Events

    /// <summary>
    /// Event types other than the four cache cases fall through the switch, so for them only the
    /// base handling runs.
    /// </summary>
    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        try
        {
            // Both the base handling and the cache operation run before the scope begun for the
            // event's session is disposed.
            using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                await base.HandleEvent(currentEvent);

                switch (currentEvent.EventType)
                {
                    case SynchronizationEventType.ActiveDirectoryCache_Groups_DeleteAll:
                        await HandleGroupCacheDelete(currentEvent);
                        break;

                    case SynchronizationEventType.ActiveDirectoryCache_Users_DeleteAll:
                        await HandleUserCacheDelete(currentEvent);
                        break;

                    case SynchronizationEventType.ActiveDirectoryCache_Groups_AddMany:
                        await HandleGroupCacheAdd(currentEvent);
                        break;

                    case SynchronizationEventType.ActiveDirectoryCache_Users_AddMany:
                        await HandleUserCacheAdd(currentEvent);
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            // The exception is logged with an empty message, and the bare throw keeps the original
            // stack trace.
            logger.Error(ex, "");
            throw;
        }
    }

    #endregion

    /// <summary>
    /// Runs the base resolution and then always reports false, whatever the base returned.
    /// </summary>
    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        await base.ResolveEvent(currentEvent);

        return false;
    }

    private async Task HandleGroupCacheDelete(BaseSynchronizationEvent currentEvent)
    {
        // Uses SiteId.Value, so a delete event must carry a site id.
        await activeDirectoryCacheRefreshSubservice.DeleteGroupCache(currentEvent.SiteId.Value);
    }

    private async Task HandleUserCacheDelete(BaseSynchronizationEvent currentEvent)
    {
        await activeDirectoryCacheRefreshSubservice.DeleteUserCache(currentEvent.SiteId.Value);
    }

    private async Task HandleGroupCacheAdd(BaseSynchronizationEvent currentEvent)
    {
       // The event contract is converted to the create wrapper around a group insert contract, and
       // only the inner insert contract reaches the subservice.
       var contract= currentEvent.Contract.ToSpecifiedType<BaseSynchronizationCreateContract<ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryGroupAddContract>>>();

        await activeDirectoryCacheRefreshSubservice.AddGroupCache(contract.Contract);
       
    }

    private async Task HandleUserCacheAdd(BaseSynchronizationEvent currentEvent)
    {
        var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationCreateContract<ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryUserAddContract>>>();

        await activeDirectoryCacheRefreshSubservice.AddUserCache(contract.Contract);

        // User names are refreshed only after the new users are added, and only for user
        // additions, not for group additions.
        await activeDirectoryCacheRefreshSubservice.UpdateUsersNames();
    }
}
