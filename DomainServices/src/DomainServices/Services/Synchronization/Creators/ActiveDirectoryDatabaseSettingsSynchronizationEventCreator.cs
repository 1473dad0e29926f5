/*
 * Produces a global synchronization event that carries the site's current Active Directory
 * settings. Each call to CreateEvents returns a list with exactly one event. To build it, the code
 * reads the current setting value, stamps it with the current UTC time and tags it with the site
 * id from the current security context. The creator also exposes a fixed category, a set-value
 * event type and an ordering value of 130.
 */
using Common.Enums.EntityEnums;
using Common.Interfaces;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using DomainServices.Settings.Users;
using DomainServices.Settings.Users.Types;

namespace DomainServices.Services.Synchronization.Creators;
public class ActiveDirectoryDatabaseSettingsSynchronizationEventCreator : ISynchronizationGlobalEventCreator
{
    readonly ISiteSettingsProvider siteSettingsProvider;
    readonly DomainModel.Security.ISecurityContextProvider securityContextProvider;
    readonly IDateTimeProvider dateTimeProvider;

    public SynchronizationEventCategory EventCategory => SynchronizationEventCategory.ActiveDirectoryDatabaseSiteSetting;
    public SynchronizationEventType EventTypeWhenCreate => SynchronizationEventType.DatabaseSiteSetting_SetValue;
    public int Order => 130;

    public ActiveDirectoryDatabaseSettingsSynchronizationEventCreator(ISiteSettingsProvider siteSettingsProvider, DomainModel.Security.ISecurityContextProvider securityContextProvider, IDateTimeProvider dateTimeProvider)
    {
        this.siteSettingsProvider = siteSettingsProvider;
        this.securityContextProvider = securityContextProvider;
        this.dateTimeProvider = dateTimeProvider;
    }

    /// <summary>
    /// The event holds the setting's value at the moment of the call, and startDate plays no part
    /// in building it.
    /// </summary>
    public async Task<List<BaseSynchronizationEvent>> CreateEvents(DateTime? startDate)
    {
        return await PrepareEvents();
    }

    private async Task<List<BaseSynchronizationEvent>> PrepareEvents()
    {
        var events = new List<BaseSynchronizationEvent>();
        events.Add(await PrepareEvent());
        return events;
    }

    protected async Task<BaseSynchronizationEvent> PrepareEvent()
    {
        DateTime dateCreated = dateTimeProvider.GetUtcNow();
        DomainModel.Security.ISiteContext? siteContext = securityContextProvider.Get() as DomainModel.Security.ISiteContext;
        // The selector reads the current value, and nameof supplies the matching property name.
        // The contract therefore carries both the setting's payload and the key it belongs under,
        // dated with dateCreated.
        BaseSynchronizationDatabaseSiteSettingsSetValueContract<ActiveDirectorySettings> contract = new BaseSynchronizationDatabaseSiteSettingsSetValueContract<ActiveDirectorySettings>(await siteSettingsProvider.GetValueAsync(x => x.ActiveDirectorySettings), nameof(SiteSettings.ActiveDirectorySettings), dateCreated);
        // The event reuses this creator's own event type and category, so the event carries the
        // same values that the properties expose.
        return new BaseSynchronizationEvent(EventTypeWhenCreate, EventCategory, contract, null, siteContext.SiteId);
    }



}
