/*
 * Registers the REST API service layer, several telemetry value handlers, an ArcGIS map locator
 * and the live-video service with Microsoft dependency injection, all through one extension method
 * on IServiceCollection. Every registration except the live-video service is scoped, so each DI
 * scope gets its own instance of each one. The method must run on the collection before the
 * service provider is built, because a provider does not see registrations added after it is
 * created.
 */
namespace MiviZo.RestApi.Configurations
{
    using MiviZo.MapLocatorServices.Interfaces;
    using MiviZo.MapLocatorServices.Services;
    using MiviZo.RestApi.Interfaces;
    using MiviZo.RestApi.Services;
    using DomainServices.Services.Telemetry.TelemetryDataExtension;
    using Microsoft.Extensions.DependencyInjection;

    public static class ServiceConfiguration
    {
        #region Public Methods

        /// <summary>
        /// Each AddScoped call adds a new descriptor and does not replace an existing one, so
        /// calling this method twice registers every pair twice: resolving a single service then
        /// returns the last registration, and resolving an IEnumerable returns duplicates.
        /// </summary>
        public static void AddRestApiServices(this IServiceCollection services)
        {
            services.AddScoped<IAuthenticationRestApiService, AuthenticationRestApiService>();

            services.AddScoped<IMissionRestApiService, MissionRestApiService>();

            services.AddScoped<IResourceRestApiService, ResourceRestApiService>();

            services.AddScoped<IMissionResourceRestApiService, MissionResourceRestApiService>();

            services.AddScoped<IMessageRestApiService, MessageRestApiService>();

            services.AddScoped<IResourceTypeRestApiService, ResourceTypeRestApiService>();

            services.AddScoped<IDepartmentRestApiService, DepartmentRestApiService>();

            services.AddScoped<IAlarmKeywordRestApiService, AlarmKeywordRestApiService>();

            services.AddScoped<IDepartmentShareRestApiService, DepartmentShareRestApiService>();

            services.AddScoped<IMissionResourceGroupRestApiService, MissionResourceGroupRestApiService>();

            services.AddScoped<IResourceFMSRestApiService, ResourceFMSRestApiService>();

            services.AddScoped<IResourceDevicePositionRestApiService, ResourceDevicePositionRestApiService>();

            services.AddScoped<IOrganogramAreaRestApiService, OrganogramAreaRestApiService>();

            services.AddScoped<IDamageRestApiService, DamageRestApiService>();
            
            services.AddScoped<ISymbolRestApiService, SymbolRestApiService>();

            services.AddScoped<IMobileDeviceRestApiService,MobileDeviceRestApiService>();
            
            services.AddScoped<IVictimRestApiService,VictimRestApiService>();

            services.AddScoped<ILicenseRestApiService, LicenseRestApiService> ();

            services.AddScoped<IMessageTypeRestApiService, MessageTypeRestApiService>();

            services.AddScoped<IRoleRestApiService, RoleRestApiService>();

            services.AddScoped<IUserRestApiService, UserRestApiService>();

            services.AddScoped<IRadioChannelRestApiService, RadioChannelRestApiService>();

            services.AddScoped<IActiveUserRestApiService, ActiveUserRestApiService>();

            services.AddScoped<IMessageAttachmentRestApiService, MessageAttachmentRestApiService>();
            
            services.AddScoped<ICheckListRestApiService, CheckListRestApiService>();

            services.AddScoped<IResourceSSRRestApiService, ResourceSSRRestApiService>();

            services.AddScoped<ILandmarkObjectRestApiService, LandmarkObjectRestApiService>();

            services.AddScoped<ILandmarkObjectTypeRestApiService, LandmarkObjectTypeRestApiService>();

            services.AddScoped<IResourceTelemetryDataRestApiService, ResourceTelemetryDataRestApiService>();

            services.AddScoped<INoMissionMessageRestApiService, NoMissionMessageRestApiService>();

            services.AddScoped<IVideoStreamUrlRestApiService, VideoStreamUrlRestApiService>();

            // Five implementations share ITelemetryExtendedValue. Resolving
            // IEnumerable<ITelemetryExtendedValue> yields all five in this order, while resolving
            // the interface alone yields only the last one registered,
            // TelemetryDataVitalDataStatus. Moving or removing any of these lines changes both
            // results.
            services.AddScoped<ITelemetryExtendedValue, TelemetryDataAlarm>();
            services.AddScoped<ITelemetryExtendedValue, TelemetryDataRoll>();
            services.AddScoped<ITelemetryExtendedValue, TelemetryDataYaw>();
            services.AddScoped<ITelemetryExtendedValue, TelemetryDataPitch>();
            services.AddScoped<ITelemetryExtendedValue, TelemetryDataVitalDataStatus>();
            // TelemetryDataAlarm is registered a second time, under its own interface. The two
            // descriptors are independent, so within one scope the instance in the
            // ITelemetryExtendedValue collection and the one injected as ITelemetryDataAlarm are
            // different objects that share no state.
            services.AddScoped<ITelemetryDataAlarm, TelemetryDataAlarm>();

            services.AddScoped<IMapRestApiService, MapRestApiService>();
            // Roll, yaw and pitch follow the same pattern as the alarm: each class also appears in
            // the ITelemetryExtendedValue list above, and each separate registration creates its
            // own scoped instance.
            services.AddScoped<ITelemetryDataRoll, TelemetryDataRoll>();
            services.AddScoped<ITelemetryDataYaw, TelemetryDataYaw>();
            services.AddScoped<ITelemetryDataPitch, TelemetryDataPitch>();

            services.AddScoped<IMissionHistoryRestApiService, MissionHistoryRestApiService>();
            
            services.AddScoped<IVictimPositionRestApiService, VictimPositionRestApiService>();
            services.AddScoped<IVictimTelemetryDataRestApiService, VictimTelemetryDataRestApiService>();
            // The locator comes from the MapLocatorServices project, so any consumer of
            // IMapLocatorService in a scope receives the ArcGIS-based implementation.
            services.AddScoped<IMapLocatorService, ArcgisMapLocatorService>();

            services.AddScoped<IMissionCheckListRestApiService, MissionCheckListRestApiService>();

            services.AddScoped<IVictimTriageLocationRestApiService, VictimTriageLocationRestApiService>();

            services.AddScoped<IVictimHistoryRestApiService, VictimHistoryRestApiService>();

            services.AddScoped<ILandmarkObjectRescueRestApiService, LandmarkObjectRescueRestApiService>();

            // As a singleton, one instance lives as long as the provider and is shared by all
            // scopes and threads. It must therefore not take scoped dependencies such as the REST
            // API services above, because it would keep them alive past their scope.
            services.AddSingleton<IBranemexLiveApiService, BranemexLiveApiService>();
        }

        #endregion
    }
}
