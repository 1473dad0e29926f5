/*
 * Applies synchronized values of the blocked file extensions site setting. HandleEvent opens a
 * handler scope for the event's session, checks the category, deserializes the contract as a
 * set-value contract carrying a list of BlockedFileExtensionContract, and stores it under the
 * contract's setting name, passing the contract date through SynchronizedSettingParams.
 * ResolveEvent only checks the category and reports false.
 */
using Common.Enums.EntityEnums;
using Common.Logging;

using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Services.Synchronization.Handlers;

public class BlockedFileExtensionsSettingSynchronizationEventHandler(
    ILogger logger,
    BlockedFileExtensionsSetting blockedFileExtensionsSetting,
    ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    : BaseSynchronizationEventHandler, ISynchronizationEventHandler
{
    private readonly BlockedFileExtensionsSetting blockedFileExtensionsSetting = blockedFileExtensionsSetting;
    protected readonly ILogger logger = logger;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.BlockedFileExtensionSetting;

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // The using block disposes the scope even when the handler throws.
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            try
            {
                await base.HandleEvent(currentEvent);
                await HandleSetValue(currentEvent);
            }
            catch (Exception e)
            {
                // Errors are logged and rethrown, so the caller still sees the failure.
                logger.Error(e, "");
                throw;
            }
        }
    }

    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            // A category mismatch throws here without being logged, since there is no try block.
            await base.ResolveEvent(currentEvent);

            // Returns false after a passing check, unlike the base's true.
            return false;
        }
    }

    private async Task HandleSetValue(BaseSynchronizationEvent currentEvent)
    {
        var contract = global::Common.JsonHelper.ToSpecifiedType<BaseSynchronizationDatabaseSiteSettingsSetValueContract<List<DomainServices.Contracts.Administration.BlockedFileExtensions.BlockedFileExtensionContract>>>(currentEvent.Contract);
        await blockedFileExtensionsSetting.SetValueAsync(contract.SettingName, contract.Contract, new SynchronizedSettingParams(contract.Date));
    }
}
