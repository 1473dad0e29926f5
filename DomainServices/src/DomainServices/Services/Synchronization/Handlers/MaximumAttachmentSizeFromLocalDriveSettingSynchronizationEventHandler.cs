/*
 * Applies synchronized changes to the maximum attachment size setting for local drive uploads by
 * writing them through the database-backed site setting. HandleEvent opens a scope for the event's
 * session, runs the base step, then reads the event contract as a set-value contract. It stores
 * that value under the given setting name with the event's date. ResolveEvent applies nothing and
 * always reports false.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Settings.Sites.Types;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// Event handler for MaximumAttachmentSizeFromLocalDriveSetting events
/// </summary>
public class MaximumAttachmentSizeFromLocalDriveSettingSynchronizationEventHandler : BaseSynchronizationEventHandler, ISynchronizationEventHandler
{
    private readonly MaximumAttachmentSizeFromLocalDriveDatabaseSetting maximumAttachmentSizeFromLocalDriveDatabaseSetting;
    protected readonly ILogger logger;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.MaximumAttachmentSizeFromLocalDrive;
    public MaximumAttachmentSizeFromLocalDriveSettingSynchronizationEventHandler(
        ILogger logger,
        MaximumAttachmentSizeFromLocalDriveDatabaseSetting maximumAttachmentSizeFromLocalDriveDatabaseSetting, 
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    {
        this.maximumAttachmentSizeFromLocalDriveDatabaseSetting = maximumAttachmentSizeFromLocalDriveDatabaseSetting;
        this.logger = logger;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    /// <summary>
    /// EventType is not inspected: every event routed here is treated as a set-value event.
    /// </summary>
    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);

        // Any failure in the base step or the write is logged, then rethrown with a bare throw,
        // which keeps the original stack trace for the caller.
        try
        {
            await base.HandleEvent(currentEvent);
            await HandleSetValue(currentEvent);
        }
        catch (Exception ex)
        {
            logger.Error(ex);
            throw;
        }      
    }

    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);

        await base.ResolveEvent(currentEvent);
        // Resolution does not reapply the value; the result is false regardless of the event.
        return false;
    }

    private async Task HandleSetValue(BaseSynchronizationEvent currentEvent)
    {
        // The generic contract is converted to the setting-specific type, whose Contract holds the
        // new value and whose Date is passed on in SynchronizedSettingParams.
        var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationDatabaseSiteSettingsSetValueContract<MaximumAttachmentSizeFromLocalDriveSetting>>();
        await maximumAttachmentSizeFromLocalDriveDatabaseSetting.SetValueAsync(contract.SettingName, contract.Contract,new SynchronizedSettingParams(contract.Date));
    }
}
