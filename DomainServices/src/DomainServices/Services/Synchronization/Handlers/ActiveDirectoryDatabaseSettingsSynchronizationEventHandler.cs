/*
 * Applies Active Directory database setting changes received as synchronization events. Inside a
 * scope begun for the event's session, it runs the base handling and then writes the setting
 * carried in the event contract. No event type is checked, so every event routed here leads to a
 * write. Failures are logged and rethrown.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Settings.Sites.Types;
using Microsoft.Extensions.DependencyInjection;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace DomainServices.Services.Synchronization.Handlers;

public class ActiveDirectoryDatabaseSettingsSynchronizationEventHandler : BaseSynchronizationEventHandler, ISynchronizationEventHandler
{
    protected readonly global::Common.Logging.ILogger logger;
    private readonly ActiveDirectoryDatabaseSetting activeDirectoryDatabaseSetting;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    /// <summary>
    /// Reports the ActiveDirectoryCache category, the same value the cache handler returns.
    /// </summary>
    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.ActiveDirectoryCache;

    public ActiveDirectoryDatabaseSettingsSynchronizationEventHandler(global::Common.Logging.ILogger logger, ActiveDirectoryDatabaseSetting activeDirectoryDatabaseSetting, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    {
        this.logger = logger;
        this.activeDirectoryDatabaseSetting = activeDirectoryDatabaseSetting;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    #region Events

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        try
        {
            using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                await base.HandleEvent(currentEvent);

                await HandleSetValue(currentEvent);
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
    /// Runs the base resolution and always returns false.
    /// </summary>
    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        await base.ResolveEvent(currentEvent);

        return false;
    }

    private async Task HandleSetValue(BaseSynchronizationEvent currentEvent) 
    {
        // The contract names the setting and holds both the ActiveDirectorySettings value and a
        // date. The date is wrapped in SynchronizedSettingParams and passed along with the write.
        var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationDatabaseSiteSettingsSetValueContract<ActiveDirectorySettings>>();

        await activeDirectoryDatabaseSetting.SetValueAsync(contract.SettingName, contract.Contract, new SynchronizedSettingParams(contract.Date));
    }
}
