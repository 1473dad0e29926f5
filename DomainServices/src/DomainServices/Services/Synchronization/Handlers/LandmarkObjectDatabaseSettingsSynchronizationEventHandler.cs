/*
 * Applies synchronized writes to the landmark-object site setting kept in
 * LandmarkObjectDatabaseSettings. HandleEvent opens a handler scope for the event's session, runs
 * the base handling, then converts the event contract and stores the setting value with the
 * event's date. ResolveEvent opens the same scope and runs only the base resolution, so it never
 * writes a value.
 */
using Common;
using Common.Logging;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Services.Synchronization.Handlers
{
  public class LandmarkObjectDatabaseSettingsSynchronizationEventHandler : BaseSynchronizationEventHandler, ISynchronizationEventHandler
  {
    /// <summary>
    /// Settings store that HandleSetValue writes to; one instance serves every event this handler
    /// receives.
    /// </summary>
    private readonly LandmarkObjectDatabaseSettings databaseSettings;
    protected readonly ILogger logger;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public override global::Common.Enums.EntityEnums.SynchronizationEventCategory EventCategory => global::Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectSiteSetting;

    public LandmarkObjectDatabaseSettingsSynchronizationEventHandler(ILogger logger, LandmarkObjectDatabaseSettings databaseSettings, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    {
      this.databaseSettings = databaseSettings;
      this.logger = logger;
      this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }


    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
      // The scope covers both the base call and the write, so both run under the event's session,
      // and it is disposed even when an exception escapes.
      using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
      {
        try
        {
          await base.HandleEvent(currentEvent);
          await HandleSetValue(currentEvent);
        }
        catch (Exception ex)
        {
          // The error is logged and then rethrown with a bare throw, so the caller still sees the
          // failure with its original stack trace.
          logger.Error(ex);
          throw;
        }
      }
    }

    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
      using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
      {
        await base.ResolveEvent(currentEvent);

        // Always false, whatever the base resolution did, and no setting value is written on this
        // path.
        return false;
      }
    }

    private async Task HandleSetValue(BaseSynchronizationEvent currentEvent)
    {
      // The raw contract is turned into a set-value contract typed for LandmarkObjectSettings. Its
      // SettingName, payload and Date drive the write, and the Date is passed wrapped in
      // SynchronizedSettingParams.
      var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationDatabaseSiteSettingsSetValueContract<LandmarkObjectSettings>>(currentEvent.Contract);
      await databaseSettings.SetValueAsync(contract.SettingName, contract.Contract, new SynchronizedSettingParams(contract.Date));
    }
  }
}
