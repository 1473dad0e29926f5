/*
 * Applies synchronized values of the default map database site setting. HandleEvent opens a
 * handler scope for the event's session, checks the category, deserializes the contract as a
 * set-value contract carrying a DefaultMapSiteSetting, and stores it under the contract's setting
 * name with the contract date wrapped in SynchronizedSettingParams. ResolveEvent only checks the
 * category and reports false.
 */
using Common.Enums.EntityEnums;
using Common.Logging;

using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Services.Synchronization.Handlers;
public class DefaultMapDatabaseSettingsSynchronizationEventHandler(
    ILogger logger,
    DefaultMapDatabaseSiteSetting mapDatabaseSettings,
    ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    : BaseSynchronizationEventHandler, ISynchronizationEventHandler
{
    private readonly DefaultMapDatabaseSiteSetting mapDatabaseSettings = mapDatabaseSettings;
    protected readonly ILogger logger = logger;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.DefaultMapDatabaseSiteSetting;

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // The scope stays open across both the category check and the write, and is disposed even
        // if either throws.
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            try
            {
                await base.HandleEvent(currentEvent);
                await HandleSetValue(currentEvent);
            }
            catch (Exception e)
            {
                // Logged then rethrown, so the failure still reaches the caller.
                logger.Error(e, "");
                throw;
            }
        }
    }

    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            // A mismatch here propagates unlogged; a match resolves as false.
            await base.ResolveEvent(currentEvent);

            return false;
        }
    }

    private async Task HandleSetValue(BaseSynchronizationEvent currentEvent)
    {
        var contract = global::Common.JsonHelper.ToSpecifiedType<BaseSynchronizationDatabaseSiteSettingsSetValueContract<DefaultMapSiteSetting>>(currentEvent.Contract);
        await mapDatabaseSettings.SetValueAsync(contract.SettingName, contract.Contract, new SynchronizedSettingParams(contract.Date));
    }
}
