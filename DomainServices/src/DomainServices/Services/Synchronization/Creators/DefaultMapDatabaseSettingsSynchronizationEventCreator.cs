/*
 * Produces exactly one event per call, which sets the site's default map settings, and ignores
 * startDate. PrepareEvents reads the current settings contract from the map settings service.
 * PrepareEvent copies six fields into a DefaultMapSiteSetting, wraps it in a set-value contract
 * named after that type, and builds an event with no key for the site in the security context.
 */
using Common.Enums.EntityEnums;
using DomainModel.Security;
using DomainServices.Contracts.Administration.DefaultMapSettings;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.DefaultMapSettings;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Services.Synchronization.Creators;

public class DefaultMapDatabaseSettingsSynchronizationEventCreator : ISynchronizationGlobalEventCreator
{
	private readonly IDefaultMapSettingsService mapSettingsService;
	private readonly ISecurityContextProvider securityContextProvider;
	public SynchronizationEventCategory EventCategory => SynchronizationEventCategory.DefaultMapDatabaseSiteSetting;
	public SynchronizationEventType EventTypeWhenCreate => SynchronizationEventType.DatabaseSiteSetting_SetValue;

	/// <summary>
	/// Nothing in this class assigns Order, so it keeps the int default of 0.
	/// </summary>
	public int Order { get; private set; }

	public DefaultMapDatabaseSettingsSynchronizationEventCreator(
		IDefaultMapSettingsService mapSettingsService,
		ISecurityContextProvider securityContextProvider)
	{
		this.mapSettingsService = mapSettingsService;
		this.securityContextProvider = securityContextProvider;
	}

	public async Task<List<BaseSynchronizationEvent>> CreateEvents(DateTime? startDate)
	{
		return await this.PrepareEvents();
	}

	private async Task<List<BaseSynchronizationEvent>> PrepareEvents()
	{
		var item = await mapSettingsService.GetAsync();
		var events = new List<BaseSynchronizationEvent>();
		var @event = this.PrepareEvent(item);
		events.Add(@event);
		return events;
	}

	protected BaseSynchronizationEvent PrepareEvent(DefaultMapSettingsContract mapSettingsContract)
	{
		// The type name serves as the setting's name, and the timestamp is the time of this call,
		// so each run gives a new timestamp even when the settings are unchanged.
		var contract = new BaseSynchronizationDatabaseSiteSettingsSetValueContract<DefaultMapSiteSetting>(new DefaultMapSiteSetting
		{
			Basemap = mapSettingsContract.Basemap,
			DefaultGeoPortalBasemap = mapSettingsContract.DefaultGeoPortalBasemap,
			ViewportSettings = mapSettingsContract.ViewportSettings,
			UseAnonymousPortalSettingsIfPossible = mapSettingsContract.UseAnonymousPortalSettingsIfPossible,
			UsePortalSettings = mapSettingsContract.UsePortalSettings,
			DefaultBasemapType = mapSettingsContract.DefaultBasemapType
		}, nameof(DefaultMapSiteSetting), DateTime.UtcNow);

		// There is no fallback here: the security context must be an ISiteContext for SiteId to be
		// read.
		var siteContext = this.securityContextProvider.Get() as ISiteContext;
		var siteId = siteContext.SiteId;
		// The key is null because the event describes a site setting, not an entity row.
		return new BaseSynchronizationEvent(this.EventTypeWhenCreate, this.EventCategory, contract,
			key: null, siteId: siteId);
	}
}
