/*
 * Registers the domain layer's services, repositories, report types, typed HTTP client and hosted
 * services with the Microsoft dependency injection container through one IServiceCollection
 * extension method. Most registrations are scoped, so each scope builds its own graph of services.
 * A small set of singletons lives for the whole process and is shared by every scope. Open generic
 * registrations close repositories, dictionaries and Lazy<T> for whatever type argument is
 * requested. Where one service type is registered more than once, a single resolve returns the
 * last registration and an IEnumerable resolve returns all of them in registration order; the
 * method ends by calling further Add helpers of the same partial class.
 */
using System;
using Common.Interfaces;
using Common.Services;
using DevExpress.XtraReports.Services;
using DevExpress.XtraReports.Web.Extensions;
using DevExpress.XtraReports.Web.ReportDesigner.Services;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using DomainModel;
using DomainModel.Interfaces;
using DomainModel.Security;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Administration.ActiveDirectory;
using DomainServices.Interfaces.Administration.AlarmDetails;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Interfaces.Administration.AppSettings;
using DomainServices.Interfaces.Administration.ArcgisAccount;
using DomainServices.Interfaces.Administration.BlockedFileExtensions;
using DomainServices.Interfaces.Administration.CheckLists;
using DomainServices.Interfaces.Administration.BranemexLive;
using DomainServices.Interfaces.Administration.CmdxImport;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CommunicationDevices;
using DomainServices.Interfaces.Administration.CxdfExport;
using DomainServices.Interfaces.Administration.CxdfImport;
using DomainServices.Interfaces.Administration.DefaultMapSettings;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Administration.EmailDetails;
using DomainServices.Interfaces.Administration.InitialData;
using DomainServices.Interfaces.Administration.Licenses;
using DomainServices.Interfaces.Administration.Logs;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.Administration.MessageReceiverGroup;
using DomainServices.Interfaces.Administration.MissionPriorities;
using DomainServices.Interfaces.Administration.MobileDevices;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Administration.PredefinedOrganogram;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Resources.Personnel;
using DomainServices.Interfaces.Administration.Resources.ResourcesGroups;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Administration.Sites;
using DomainServices.Interfaces.Administration.SiteSettings;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.Administration.Synchronization;
using DomainServices.Interfaces.Administration.SystemSettings;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Administration.VictimDiagnoseHints;
using DomainServices.Interfaces.Administration.VictimObservationHints;
using DomainServices.Interfaces.Administration.VictimTriageLocations;
using DomainServices.Interfaces.Administration.VideoStreamUrls;
using DomainServices.Interfaces.Agents;
using DomainServices.Interfaces.Attachments;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Damages;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.MapMarkers;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram.Querying;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Missions.Querying;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.ObjectManagement.History;
using DomainServices.Interfaces.OrganogramAreas;
using DomainServices.Interfaces.Reports.Internal;
using DomainServices.Interfaces.Reports.Internal.Subservices;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Resources.BranemexLive;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Security.ActiveDirectory;
using DomainServices.Interfaces.Security.ActiveDirectory.DomainContext;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Settings;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Symbols;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.RabbitMqManagement;
using DomainServices.Interfaces.Telemetry;
using DomainServices.Interfaces.TranslationOverwrite;
using DomainServices.Interfaces.Victims;
using DomainServices.Repositories;
using DomainServices.Repositories.Filters;
using DomainServices.Repositories.Filters.Mission;
using DomainServices.Security;
using DomainServices.Security.Roles;
using DomainServices.Services.Administration.ActiveDirectory;
using DomainServices.Services.Administration;
using DomainServices.Services.Administration.AlarmDetails;
using DomainServices.Services.Administration.AlarmKeywords;
using DomainServices.Services.Administration.ArcgisAccount;
using DomainServices.Services.Administration.BlockedFileExtensions;
using DomainServices.Services.Administration.Buildings;
using DomainServices.Services.Administration.CheckLists;
using DomainServices.Services.Administration.BranemexLive;
using DomainServices.Services.Administration.CmdxImport;
using DomainServices.Services.Administration.CommunicationDevices;
using DomainServices.Services.Administration.CxdfExport;
using DomainServices.Services.Administration.CxdfImport;
using DomainServices.Services.Administration.DefaultMapSettings;
using DomainServices.Services.Administration.DepartmentsStations;
using DomainServices.Services.Administration.Districts;
using DomainServices.Services.Administration.EmailDetails;
using DomainServices.Services.Administration.InitialData;
using DomainServices.Services.Administration.Licenses;
using DomainServices.Services.Administration.Logs;
using DomainServices.Services.Administration.MapLayers;
using DomainServices.Services.Administration.MessageReceiverGroupService;
using DomainServices.Services.Administration.MissionPriorities;
using DomainServices.Services.Administration.MobileDevices;
using DomainServices.Services.Administration.PredefinedOrganogram;
using DomainServices.Services.Administration.RadioChannels;
using DomainServices.Services.Administration.Resources;
using DomainServices.Services.Administration.Resources.ResourceType;
using DomainServices.Services.Administration.Roles;
using DomainServices.Services.Administration.Sites;
using DomainServices.Services.Administration.SiteSettings;
using DomainServices.Services.Administration.SpecialEquipments;
using DomainServices.Services.Administration.Synchronization;
using DomainServices.Services.Administration.SystemSettings;
using DomainServices.Services.Administration.Users;
using DomainServices.Services.Administration.VictimDiagnoseHints;
using DomainServices.Services.Administration.VictimObservationHints;
using DomainServices.Services.Administration.VictimTriageLocations;
using DomainServices.Services.Administration.VideoStreamUrls;
using DomainServices.Services.Agents;
using DomainServices.Services.Attachments;
using DomainServices.Services.ChangeHandling;
using DomainServices.Services.Damages;
using DomainServices.Services.Departments;
using DomainServices.Services.DocumentArchive;
using DomainServices.Services.MapMarkers;
using DomainServices.Services.Messages.Internal;
using DomainServices.Services.Messages.Internal.MessageReceivers;
using DomainServices.Services.Messages.RequestHandling;
using DomainServices.Services.Missions;
using DomainServices.Services.Missions.Querying;
using DomainServices.Services.MissionServices;
using DomainServices.Services.MissionServices.Organogram;
using DomainServices.Services.MissionServices.Organogram.Querying;
using DomainServices.Services.ObjectManagement;
using DomainServices.Services.ObjectManagement.History;
using DomainServices.Services.OrganogramAreas;
using DomainServices.Services.Reports;
using DomainServices.Services.Reports.Internal;
using DomainServices.Services.Reports.Internal.Subservices;
using DomainServices.Services.Reports.Predefined;
using DomainServices.Services.Resources;
using DomainServices.Services.Resources.Access;
using DomainServices.Services.Resources.BranemexLive;
using DomainServices.Services.Resources.ResourceTracking;
using DomainServices.Services.Security;
using DomainServices.Services.Security.ActiveDirectory;
using DomainServices.Services.Security.ActiveDirectory.DomainContext;
using DomainServices.Services.Security.Internal;
using DomainServices.Services.Security.Licenses;
using DomainServices.Services.Settings;
using DomainServices.Services.Simulation;
using DomainServices.Services.Symbols;
using DomainServices.Services.Synchronization;
using DomainServices.Services.Synchronization.Internal;
using DomainServices.Services.Telemetry;
using DomainServices.Services.Telemetry.TelemetryDataExtension;
using DomainServices.Services.TranslationOverwrite;
using DomainServices.Services.Victims;
using DomainServices.Settings.Core;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Administration.ExtendedProperties;
using Interfaces.Administration.GeoPortal;
using Interfaces.Administration.Reports;
using Interfaces.Administration.Resources.ResourceView;
using Interfaces.CommonServices;
using Interfaces.LogisticModule;
using Interfaces.Messages.Internal;
using Interfaces.Mission;
using Interfaces.Resources;
using Interfaces.Synchronization.Administration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Services;
using Services.Administration.Addresses;
using Services.Administration.City;
using Services.Administration.Counties;
using Services.Administration.ExtendedProperties;
using Services.Administration.GeoPortal;
using Services.Administration.Resources.ResourceView;
using Services.Application;
using Services.CommonServices;
using Services.Diagrams;
using Services.DistributedDeployment;
using Services.Filter;
using Services.HostedServices;
using Services.LogisticModule;
using Services.Messages.Internal.Reskriver;
using Services.NonExistsResolver;
using Services.Reports.Internal;
using Services.Reports.Internal.Subservices;
using Services.Reports.Predefined;
using Services.Resources;
using Services.Synchronization.Administration;
using Services.Synchronization.RabbitMqManagement;
using DomainServices.Security.Sessions;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Interfaces.Synchronization.Session;
using MiviZo.Infrastructure.UserSession.Security.Sessions;
using MiviZo.Infrastructure.UserSession.Services;
using MiviZo.Infrastructure.UserSession.Services.Status;
using MiviZo.Infrastructure.UserSession.Synchronization.Session;
using MiviZo.Infrastructure.UserSession.Synchronization.Session.Storages;
using Mission = DomainModel.Entitites.Mission;
using DepartmentStation = DomainModel.Entitites.DepartmentStation;
using MapPredefinedLayerGroup = DomainModel.Entitites.MapPredefinedLayerGroup;
using LandmarkObjectCategory = DomainModel.Entitites.LandmarkObjectCategory;
using OrganogramArea = DomainModel.Entitites.OrganogramArea;

namespace DomainServices.ServicesConfiguration
{
    public static partial class ServiceConfiguration
    {
        /// <summary>
        /// Extension on IServiceCollection, called as services.AddDomainServices(configuration). It
        /// only adds descriptors; nothing is constructed until the container is built and a service
        /// is resolved. The configuration argument is passed on to AddHostedServices and is not
        /// read anywhere else in this body. Calling the method twice would add most descriptors a
        /// second time, so single resolves would return the second copy and IEnumerable resolves
        /// would see duplicates.
        /// </summary>
        public static void AddDomainServices(this IServiceCollection services, IConfiguration configuration)
        {

            // Registers IHttpContextAccessor as a singleton that returns the HttpContext of the
            // request in flight, so scoped services below can reach request data through their
            // constructors. It is added with TryAdd, so a second registration attempt elsewhere
            // adds nothing.
            services.AddHttpContextAccessor();

            // The registry and the dispatcher are singletons, so every scope shares one registry
            // and one dispatcher. A singleton must not take a scoped service in its constructor:
            // the container would hold that scoped object for the life of the process, or throw at
            // resolve time when scope validation is on.
            services.AddSingleton<IEntityChangeHandlerRegistry, EntityChangeHandlerRegistry>();
            services.AddSingleton<IEntityChangeDispatcher, EntityChangeDispatcher>();

            // The generic host starts hosted services in the order they are registered, so this
            // one starts before HostLifecycleService and before any hosted service that
            // AddHostedServices adds further down.
            services.AddHostedService<EntityChangeHandlerHostedService>();

            // One HostControl for the whole process; every scope that asks for IHostControl
            // receives the same object.
            services.AddSingleton<IHostControl, HostControl>();
            // Gives the host up to six minutes in total for the StopAsync calls of all hosted
            // services during shutdown. When that time elapses, the cancellation token passed to
            // StopAsync is cancelled and the host stops waiting. Lowering this value shortens the
            // window that hosted services have to finish their work.
            services.Configure<HostOptions>(o => o.ShutdownTimeout = TimeSpan.FromMinutes(6));
            // Registered after the entity change hosted service, so it starts after that one.
            // AddHostedService adds through TryAddEnumerable, so the same implementation type is
            // never registered twice as a hosted service.
            services.AddHostedService<HostLifecycleService>();


            // One provider per context type and per scope. Every repository resolved in the same
            // scope receives the same provider instance, so all work in one request goes through a
            // single provider for each of these contexts.
            services.AddScoped<IDataContextProvider<DataEntitiesContext>, DataEntitiesContextProvider>();
            services.AddScoped<IDataContextProvider<SiteEntitiesContext>, SiteEntitiesContextProvider>();
            services.AddScoped<IDataContextProvider<SynchronizationConfigurationContext>, SynchronizationConfigurationContextProvider>();
            services.AddScoped<IDataContextProvider<SecurityEntitiesContext>, SecurityEntitiesContextProvider>();
            services.AddScoped<IDataContextProvider<LogEntitiesContext>, LogEntitiesContextProvider>();
            // The directory cache context has its own provider interface instead of
            // IDataContextProvider<T>, so consumers must request it by that interface.
            services.AddScoped<IActiveDirectoryCacheEntitiesContextProvider, ActiveDirectoryCacheEntitiesContextProvider>();

            services.AddScoped<IExternalAccessManager, ExternalAccessManager>();

            // The security context can also be taken directly as a constructor parameter. The
            // container then creates one instance per scope and disposes it when the scope ends,
            // provided the type implements IDisposable.
            services.AddScoped<SecurityEntitiesContext>();

            // These types are registered by concrete class only, with no interface, so they are
            // resolved by their exact type. Each scope gets fresh instances, so state set on one
            // during a request is never seen by another request.
            services.AddScoped<Message>();
            services.AddScoped<MessageList>();
            services.AddScoped<Overview>();
            services.AddScoped<Area>();
            services.AddScoped<VictimDetails>();

            // Process-wide singletons: each is built on its first resolve and then reused by all
            // scopes and threads, so anything they keep must tolerate concurrent use.
            services.AddSingleton<IDistributedSystemService, DistributedSystemService>();
            services.AddSingleton<IDiagramService, DiagramService>();

            // Registered the same way as the types above: by concrete class and once per scope.
            services.AddScoped<Victim>();

            // sub reports
            services.AddScoped<Area_Subreport_1>();
            // Each numbered subreport is a separate concrete scoped type. A new subreport must be
            // registered here too, because the container does not build unregistered concrete
            // types: GetService returns null for them and GetRequiredService throws.
            services.AddScoped<Area_Subreport_2>();
            services.AddScoped<Area_Subreport_3>();
            services.AddScoped<Area_Subreport_4>();
            services.AddScoped<Area_Subreport_5>();
            services.AddScoped<Area_Subreport_6>();
            services.AddScoped<DispatchNote_Subreport_1>();
            services.AddScoped<DispatchNote_Subreport_2>();
            services.AddScoped<DispatchNote_Subreport_3>();
            services.AddScoped<Enforcement_Subreport_1>();
            services.AddScoped<Enforcement_Subreport_2>();
            services.AddScoped<Enforcement_Subreport_3>();
            services.AddScoped<Enforcement_Subreport_4>();
            services.AddScoped<Enforcement_Subreport_5>();
            services.AddScoped<Organogramm_Subreport_1>();
            services.AddScoped<Organogramm_Subreport_2>();
            services.AddScoped<Organogramm_Subreport_3>();
            services.AddScoped<Message_4Fach_Vordruck_A5>();
            
            // Empty is registered like the report types, by concrete class and per scope, so it
            // can be resolved by its exact type.
            services.AddScoped<Empty>();

            services.AddScoped<LandmarkObjectCard>();
            services.AddScoped<Department>();
            services.AddScoped<DispatchNote>();
            services.AddScoped<MultiMissionOverview>();
            services.AddScoped<Enforcement_CommunicationPlan>();

            // Same scheme as the groups above: every class here is resolved by its own type, and
            // one instance exists per scope.
            services.AddScoped<Cockpit>();
            services.AddScoped<Enforcement>();
            services.AddScoped<MessageHistory>();
            services.AddScoped<MessageOverview>();
            services.AddScoped<Organogram>();
            services.AddScoped<ResourceFMSStatus>();
            services.AddScoped<ResourceManagement>();
            services.AddScoped<Checklist>();

            // Login, department access and role subservices are all scoped. Within one scope,
            // every service that depends on one of them receives the same instance.
            services.AddScoped<ISecurityService, SecurityService>();         
            services.AddScoped<IUsersDepartmentsSubservice, UsersDepartmentsSubservice>();
            services.AddScoped<ISecuritySynchronizationDepartmentAccessSubservice, SecuritySynchronizationDepartmentAccessSubservice>();
            services.AddScoped<ISecuritySynchronizationMasterClientDepartmentStationSubservice, SecuritySynchronizationMasterClientDepartmentStationSubservice>();
            services.AddScoped<ISecuritySynchronizationClientAvailableDepartmentStationSubservice, SecuritySynchronizationClientAvailableDepartmentStationSubservice>();
            services.AddScoped<ILoginService, LoginService>();
            // The report data-source subservices are registered by class rather than by interface,
            // so anything that needs one must ask for the class itself.
            services.AddScoped<MessageReportDataSourceSubservice>();
            services.AddScoped<MultiMissionOverviewReportDataSourceSubservice>();
            // The container answers IReportProvider with CustomReportProvider. This is the only
            // registration of that interface in this method, so a single resolve returns it unless
            // a helper called later adds another.
            services.AddScoped<IReportProvider, CustomReportProvider>();
            services.AddScoped<OverviewReportDataSourceSubservice>();
            services.AddScoped<AreaReportDataSourceSubservice>();
            services.AddScoped<CommunicationPlanReportDataSourceSubservice>();
            services.AddScoped<DepartmentReportDataSourceSubservice>();
            services.AddScoped<MessageHistoryReportDataSourceSubservice>();
            services.AddScoped<OrganogramReportDataSourceSubservice>();
            services.AddScoped<ResourceFMSStatusReportDataSourceSubservice>();
            services.AddScoped<MessageListReportDataSourceSubservice>();
            services.AddScoped<VictimReportDataSourceSubservice>();
            services.AddScoped<VictimDetailsReportDataSourceSubservice>();
            services.AddScoped<LandmarkObjectCardReportDataSourceSubservice>();
            services.AddScoped<MessageOverviewReportDataSourceSubservice>();
            services.AddScoped<EnforcementReportDataSourceSubservice>();
            services.AddScoped<ResourceManagementReportDataSourceSubservice>();
            services.AddScoped<DispatchNoteReportDataSourceSubservice>();
            services.AddScoped<ChecklistReportDataSourceSubservice>();
            // Written with full names because the Formatting namespaces have no using directive in
            // this file; without the qualification the two types would not resolve.
            services.AddScoped<DomainServices.Interfaces.Reports.Internal.Subservices.Formatting.IMessageReportFormatterService, DomainServices.Services.Reports.Internal.Subservices.Formatting.MessageReportFormatterService>();
            services.AddScoped<IAccessTokenProvider, AccessTokenProvider>();
            services.AddScoped<IGetCurrentUserSessionSettingsProvider, GetCurrentUserSessionSettingsProvider>();
            services.AddScoped<IRoleConfigurationManager, RoleConfigurationManager>();
            services.AddScoped<IRoleReceiverNameFormatter, RoleReceiverNameFormatter>();
            services.AddScoped<ISecurityRolesSubservice, SecurityRolesSubservice>();
            
            services.AddScoped<IMapSessionManager, MapSessionManager>();

            // The security context and the user sessions are per scope; the session data itself
            // lives in the core database (DbSessionManager), and the static caches of
            // UserSessionDbCache and ActiveRoleInMissionHistoryProvider are shared by the process.
            services.AddScoped<ISecurityContextProvider, SecurityContextProvider>();
            // The site context and the session managers below are scoped. Each request therefore
            // sees one site context and one session manager, shared by every service in that
            // scope.
            services.AddScoped<ISiteContext, CurrentSiteContext>();
            services.AddScoped<IUserSessionManager, UserSessionManager>();
            services.AddScoped<IUserSessionProvider, UserSessionProvider>();
            services.AddScoped<IOpenRolesAndMissionsManager, OpenRolesAndMissionsManager>();
            services.AddScoped<ICurrentUserSessionDataProvider, CurrentUserSessionDataProvider>();
            services.AddScoped<IAccessTokenCurrentUserSessionDataProvider, AccessTokenCurrentUserSessionDataProvider>();
            services.AddScoped<ISynchronizationCurrentUserSessionDataProvider, SynchronizationCurrentUserSessionDataProvider>();
            services.AddScoped<ICreateUserSessionDataSubservice, CreateUserSessionDataSubservice>();
            services.AddScoped<IJwtSecurityTokenHandlerUtility, JwtSecurityTokenHandlerUtility>();
            services.AddScoped<IHttpContextEndpointMetadataUtilityService, HttpContextEndpointMetadataUtilityService>();
            // The operation store and the role-change operation context are scoped, so what one
            // request places in them is separate from what another request places in them.
            services.AddScoped<IUserSessionDataContextOperationStore, UserSessionDataContextOperationStore>();
            services.AddScoped<IActiveRoleInMissionChangeOperationContext, ActiveRoleInMissionChangeOperationContext>();
            services.AddScoped<IActiveRoleInMissionHistoryProvider, ActiveRoleInMissionHistoryProvider>();
            services.AddScoped<ISecurityValidationService, SecurityValidationService>();
            services.AddScoped<ISynchronizationSessionDataFactory, SynchronizationSessionDataFactory>();
            // Consumers ask only for ISynchronizationSessionDataStorage, so the class that stores
            // synchronization session data can be swapped by changing this single binding.
            services.AddScoped<ISynchronizationSessionDataStorage, RabbitSessionDataStorage>();
            services.AddScoped<IDbSessionManager, DbSessionManager>();
            // Registered once as its concrete type, so the process holds exactly one
            // UserSessionDbCache and every resolve of that class returns it.
            services.AddSingleton<UserSessionDbCache>();
            // The invalidator interface is forwarded through a factory to that same instance.
            // Writing AddSingleton<IUserSessionCacheInvalidator, UserSessionDbCache>() instead
            // would build a second, separate object, and invalidations sent through the interface
            // would then miss the instance resolved as UserSessionDbCache.
            services.AddSingleton<IUserSessionCacheInvalidator>(sp => sp.GetRequiredService<UserSessionDbCache>());

            // ActivatorUtilities builds CacheService with the supplied MemoryCache for the
            // matching constructor parameter and resolves every other parameter from sp. The
            // MemoryCache is created here and is not registered, so it belongs to this singleton
            // alone and is not any IMemoryCache that other code may resolve. TrackStatistics =
            // true makes GetCurrentStatistics return hit, miss and entry counts instead of null.
            services.AddSingleton<ICacheService>(sp => ActivatorUtilities.CreateInstance<CacheService>(sp, new Microsoft.Extensions.Caching.Memory.MemoryCache(new Microsoft.Extensions.Caching.Memory.MemoryCacheOptions { TrackStatistics = true })));

            // Open generic registrations: for each entity type T, IRepository<T> is closed to
            // DataEntitiesRepository<T> on first request, and the site, synchronization
            // configuration, security and logs repositories work the same way. Each closed type
            // gets its own scoped instance; for example, IRepository<Mission> and
            // IRepository<DepartmentStation> are two separate objects in one scope.
            services.AddScoped(typeof(IRepository<>), typeof(DataEntitiesRepository<>));
            services.AddScoped(typeof(ISiteEntitiesRepository<>), typeof(SiteEntitiesRepository<>));
            services.AddScoped(typeof(ISynchronizationConfigurationRepository<>), typeof(SynchronizationConfigurationRepository<>));
            services.AddScoped(typeof(ISecurityEntitiesRepository<>), typeof(SecurityEntitiesRepository<>));
            services.AddScoped(typeof(ILogsEntitiesRepository<>), typeof(LogsEntitiesRepository<>));

            // Scoped, so every service in one scope shares the same time provider instance.
            services.AddScoped<IDateTimeProvider, DateTimeProvider>();
            services.AddScoped<ILastLoginDateService, LastLoginDateService>();
            services.AddScoped<IEntityPropertiesSetterService, EntityPropertiesSetterService>();

            services.AddScoped<IAlarmKeywordService, AlarmKeywordService>();
            services.AddScoped<ICheckListService, CheckListService>();
            services.AddScoped<IMissionPriorityService, MissionPriorityService>();
            // Twelve filter classes are registered for the same service type,
            // EntityFilter<GetMissionSearchContract, Mission>, where Mission is the entity type
            // chosen by the alias at the top of the file. Resolving IEnumerable of that type
            // yields all twelve in this order, starting with MissionDefinitionFilter. Resolving
            // the single type yields only the last one, MissionEndDateFilter. Reordering these
            // lines changes the order that a consumer of the sequence sees.
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MissionDefinitionFilter>();
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MissionKeywordFilter>();
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MissionDepartmentStationFilter>();
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MissionCreatorFilter>();
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MissionIdsFilter>();
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MissionSearchTextFilter>();
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MissionStateFilter>();
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MultiMissionStateFilter>();
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MissionTypeFilter>();
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MissionElsMissionTypeFilter>();
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MissionCategoryFilter>();
            services.AddScoped<EntityFilter<GetMissionSearchContract, Mission>, MissionEndDateFilter>();
            // The mission service, its querying service and its subservices are separate scoped
            // bindings. Services in one scope that depend on the same interface therefore share
            // one instance.
            services.AddScoped<IMissionService, MissionService>();
            services.AddScoped<IMultiMissionService, MultiMissionService>();
            services.AddScoped<IMissionQueryingService, MissionQueryingService>();
            services.AddScoped<IGetMissionQueryContractCreator, GetMissionQueryContractCreator>();
            services.AddScoped<IMissionSubservice, MissionSubservice>();
            services.AddScoped<IMissionInformationService, MissionInformationService>();
            services.AddScoped<IMissionLockingSubservice, MissionLockingSubservice>();
            services.AddScoped<IMissionYearCalculationSubservice, MissionYearCalculationSubservice>();
            
            services.AddScoped<IMissionMarkerSubservice, MissionMarkerSubservice>();
            services.AddScoped<IDepartmentMarkerSubservice, DepartmentMarkerSubservice>();
            services.AddScoped<IMissionMapSubservice, MissionMapSubservice>();
            services.AddScoped<IOrganogramQueryingService, OrganogramQueryingService>();
            services.AddScoped<IEnforcementQueryingService, EnforcementQueryingService>();
            services.AddScoped<IOrganogramStandardService, OrganogramStandardService>();
            services.AddScoped<IEnforcementService, EnforcementService>();
            services.AddScoped<IOrganogramAreaMarkerSubservice, OrganogramAreaMarkerSubservice>();
            services.AddScoped<IStructureChangeSubservice, StructureChangeSubservice>();
            services.AddScoped<IStructureChangeReceiversSubservice, StructureChangeReceiversSubserviceToOrganogarm>();
            services.AddScoped<IResourceService, ResourceService>();
            services.AddScoped<IResourcesFmsColorsService, ResourcesFmsColorsService>();
            services.AddScoped<IResourceDeviceReadingSubservice, ResourceDeviceReadingSubservice>();
            services.AddScoped<IResourceDeviceModificationService, ResourceDeviceModificationService>();
            services.AddScoped<IRadioChannelService, RadioChannelService>();
            services.AddScoped<IDamagesService, DamagesService>();
            services.AddScoped<IDamageSynchronizationSubservice, DamageSynchronizationSubservice>();
            services.AddScoped<IMissionCheckListSynchronizationSubservice, MissionCheckListSynchronizationSubservice>();
            services.AddScoped<IImageFileSynchronizationSubservice, ImageFileSynchronizationSubservice>();
            // Two different IRoleService interfaces exist, this one under
            // DomainServices.Interfaces.Security and another under
            // DomainServices.Interfaces.Administration.Roles further down. Both namespaces are
            // imported, so the short name would be ambiguous; the full names pick each pair.
            // Because they are distinct service types, neither registration replaces the other.
            services.AddScoped<DomainServices.Interfaces.Security.IRoleService, DomainServices.Services.Security.RoleService>();

            services.AddScoped<ISpecialEquipmentService, SpecialEquipmentService>();
            services.AddScoped<IDistrictService, DistrictService>();
            services.AddScoped<ICountiesService, CountiesService>();
            services.AddScoped<ICitiesService, CitiesService>();
            services.AddScoped<IAddressesService, AddressesService>();
            services.AddScoped<ISymbolService, SymbolService>();
            services.AddScoped<ISymbolWithLabelSubservice, SymbolWithLabelSubservice>();
            services.AddScoped<ISelectableSymbolService, SelectableSymbolService>();
            services.AddScoped<ISelectableSymbolEnumMappingService, SelectableSymbolEnumMappingService>();
            services.AddScoped<IMissionEquipmentService, MissionEquipmentService>();
            services.AddScoped<IMissionResourceService, MissionResourceService>();
            services.AddScoped<IMissionResourceStreamService, MissionResourceStreamService>();
            services.AddScoped<IResourceStatusService, ResourceStatusService>();
            services.AddScoped<IResourceTypeService, ResourceTypeService>();
            services.AddScoped<IPersonnelService, PersonnelService>();
            services.AddScoped<ILandmarkObjectTypeService, LandmarkObjectTypeService>();
            services.AddScoped<ILandmarkObjectService, LandmarkObjectService>();
            services.AddScoped<ILandmarkObjectEquipmentService, LandmarkObjectEquipmentService>();
            services.AddScoped<ILandmarkObjectEquipmentHistoryService, LandmarkObjectEquipmentHistoryService>();
            services.AddScoped<ILandmarkObjectPreventiveFPService, LandmarkObjectPreventiveFPService>();
            services.AddScoped<IResourceOrganogramSubservice, ResourceOrganogramSubservice>();
            services.AddScoped<IResourceStaffSubservice, ResourceStaffSubservice>();
            services.AddScoped<IResourceFMSSubservice, ResourceFMSSubservice>();
            services.AddScoped<IResourceGPSPositionSubservice, ResourceGPSPositionSubservice>();
            // The gate is a singleton while the tracking services around it are scoped. Any scoped
            // service that takes ResourceTrackGate receives the same process-wide instance,
            // whichever request it belongs to.
            services.AddSingleton<ResourceTrackGate>();
            services.AddScoped<IResourceTrackRecorder, ResourceTrackRecorder>();
            services.AddScoped<IResourceTrackingAvailabilityService, ResourceTrackingAvailabilityService>();
            services.AddScoped<IResourceFMSLogicSubservice, ResourceFMSLogicSubservice>();
            services.AddScoped<IResourcePermissionService, ResourcePermissionService>();
            services.AddScoped<IResourceTelemetryDataService, ResourceTelemetryDataService>();
            services.AddScoped<IVictimTelemetryDataService, VictimTelemetryDataService>();
            services.AddScoped<IResourceTelemetryContractCreator, ResourceTelemetryContractCreator>();
            // The alarm and the three telemetry axes each have their own interface and class. A
            // consumer requests each one separately, and all four are scoped.
            services.AddScoped<ITelemetryDataAlarm, TelemetryDataAlarm>();
            services.AddScoped<ITelemetryDataRoll, TelemetryDataRoll>();
            services.AddScoped<ITelemetryDataPitch, TelemetryDataPitch>();
            services.AddScoped<ITelemetryDataYaw, TelemetryDataYaw>();
            services.AddScoped<IMissionResourceWithTelemetryQueryProvider, MissionResourceWithTelemetryQueryProvider>();
            services.AddScoped<IVictimWithTelemetryQueryProvider, VictimWithTelemetryQueryProvider>();
            services.AddScoped<IUserService, UserService>();
            services.AddScoped<IUserSynchronizationSubservice, UserSynchronizationSubservice>();
            services.AddScoped<IVictimService, VictimService>();
            // Fully qualified because Administration.Victims is not imported. Its IVictimService
            // is a different type from the one on the line above, so both bindings exist side by
            // side.
            services.AddScoped<DomainServices.Interfaces.Administration.Victims.IVictimService, DomainServices.Services.Administration.Victims.VictimService>();
            services.AddScoped<IVictimDestinationNameFormatterService, VictimDestinationNameFormatterService>();
            services.AddScoped<IVictimInjuryService, VictimInjuryService>();
            services.AddScoped<IVictimFormSubservice, VictimFormSubservice>();
            services.AddScoped<IVictimValidationSubservice, VictimValidationSubservice>();
            services.AddScoped<IVictimTriageHistoryService, VictimTriageHistoryService>();
            services.AddScoped<IVictimMarkerSubservice, VictimMarkerSubservice>();
            services.AddScoped<IVictimNumberSubservice, VictimNumberSubservice>();
            services.AddScoped<IVictimInputLogicSubservice, VictimInputLogicSubservice>();
            services.AddScoped<IVictimsReportSubservice, VictimsReportSubservice>();
            services.AddScoped<IVictimIsFavouriteSubservice, VictimIsFavouriteSubservice>();
            services.AddScoped<IVictimTelemetryContractCreator, VictimTelemetryContractCreator>();
            services.AddScoped<IHospitalService, HospitalService>();
            services.AddScoped<ICrmService, CrmService>();
            services.AddScoped<ICrmShiftScheduleService, CrmShiftScheduleService>();
            services.AddScoped<ICrmTimelineEventService, CrmTimelineEventService>();
            // The administration IRoleService is qualified for the same reason as the security one
            // above, and the two bindings do not replace each other.
            services.AddScoped<DomainServices.Interfaces.Administration.Roles.IRoleService, DomainServices.Services.Administration.Roles.RoleService>();
            services.AddScoped<ICachedRoleFunctionsProviderSubservice, CachedRoleFunctionsProviderSubservice>();
            services.AddScoped<IRefreshTokenGenerationSubservice, RefreshTokenGenerationSubservice>();
            services.AddScoped<IUserRefreshTokenService, UserRefreshTokenService>();
            services.AddScoped<IAlarmDetailService, AlarmDetailService>();
            services.AddScoped<IOverviewService, OverviewService>();
            services.AddScoped<IVictimTriageLocationService, VictimTriageLocationService>();
            services.AddScoped<IVictimDiagnoseHintService, VictimDiagnoseHintService>();
            services.AddScoped<IVictimObservationHintService, VictimObservationHintService>();
            services.AddScoped<IAgeCalculationSubservice, AgeCalculationSubservice>();
            // Open generic registration: for every T that is requested, the container closes
            // IEntityDictionarySubservice<T> to EntityDictionarySubservice<T> and creates one
            // instance of each closed type per scope.
            services.AddScoped(typeof(IEntityDictionarySubservice<>), typeof(EntityDictionarySubservice<>));
            // Any constructor parameter of type Lazy<T>, for any T, is satisfied with a
            // LazyService<T> that is created once per scope for that T.
            services.AddScoped(typeof(Lazy<>), typeof(LazyService<>));
            services.AddScoped<ISiteService, SiteService>();
            services.AddScoped<ISiteTemplateSubservice, SiteTemplateSubservice>();
            services.AddScoped<ISiteValidationSubservice, SiteValidationSubservice>();
            services.AddScoped<IMapMarkerSubservice, MapMarkerSubservice>();
            services.AddScoped<IDispatchNoteSubservice, DispatchNoteSubservice>();
            services.AddScoped<IMissionResourceMarkerSubservice, MissionResourceMarkerSubservice>();
            services.AddScoped<IMissionResourceActivityCalculator, MissionResourceActivityCalculator>();
            services.AddScoped<IDamageMarkerSubservice, DamageMarkerSubservice>();
            services.AddScoped<IDocumentArchiveDirectoryService, DocumentArchiveDirectoryService>();
            services.AddScoped<IDocumentArchiveDownloadService, DocumentArchiveDownloadService>();
            services.AddScoped<IMapImageFileService, MapImageFileService>();
            services.AddScoped<IImageFileService, ImageFileService>();
            services.AddScoped<IDocumentArchiveFileService, DocumentArchiveFileService>();
            services.AddScoped<IHardDriveFileService, HardDriveFileService>();
            services.AddScoped<IThumbnailService, ThumbnailService>();
            services.AddScoped<IFileCategoryMappingService, FileCategoryMappingService>();
            services.AddScoped<IFileCategoryDocumentArchiveFactory, FileCategoryDocumentArchiveFactory>();
            services.AddScoped<IMessageReceiverGroupService, MessageReceiverGroupService>();
            services.AddScoped<ICrmTaskService, CrmTaskService>();
            services.AddScoped<ICrmTaskOrderSubservice, CrmTaskOrderSubservice>();
            services.AddScoped<ICrmTaskReceiversSubservice, CrmTaskReceiversSubservice>();
            services.AddScoped<ICrmTaskStatusSubservice, CrmTaskStatusSubservice>();
            services.AddScoped<ILandmarkObjectMarkerSubservice, LandmarkObjectMarkerSubservice>();
            services.AddScoped<IDepartmentStationService, DepartmentStationService>();
            services.AddScoped<IEmailService, EmailService>();
            services.AddScoped<IArcgisAccountService, ArcgisAccountService>();
            services.AddScoped<IGeoPortalSettingService, GeoPortalSettingService>();
            services.AddScoped<IDefaultMapSettingsService, DefaultMapSettingsService>();
            services.AddScoped<IEmailConnectionService, EmailConnectionService>();
            services.AddScoped<ICrmTaskReceiverValidationSubservice, CrmTaskReceiverValidationSubservice>();
            services.AddScoped<ICommunicationDeviceService, CommunicationDeviceService>();
            services.AddScoped<IMissionShareService, MissionShareService>();
            services.AddScoped<IPredefinedOrganogramService, PredefinedOrganogramService>();
            services.AddScoped<ILogsProcessingService, LogsProcessingService>();
            services.AddScoped<IResourceMissionActivitySubservice, ResourceMissionActivitySubservice>();
            services.AddScoped<IResourceMissionNotificationSubservice, ResourceMissionNotificationSubservice>();
            services.AddScoped<IUserSettingsService, UserSettingsService>();
            services.AddScoped<IResourceQueryingService, ResourceQueryingService>();
            services.AddScoped<IClientErrorService, ClientErrorService>();
            services.AddScoped<IResourceUsageSubservice, ResourceUsageSubservice>();
            services.AddScoped<IUserPermissionService, UserPermissionService>();
            services.AddScoped<IResourcePersonnelSubservice, ResourcePersonnelSubservice>();
            services.AddScoped<IOrganogramDepartmentService, OrganogramDepartmentService>();
            // The directory configuration, context, provider and subservices are all scoped. Every
            // service in one scope that asks for IActiveDirectoryContext receives the same
            // instance.
            services.AddScoped<IActiveDirectoryConfiguration, ActiveDirectoryConfiguration>();
            services.AddScoped<IActiveDirectoryContextSubservice, ActiveDirectoryContextSubservice>();
            services.AddScoped<IActiveDirectoryStoreSubservice, ActiveDirectoryStoreSubservice>();
            services.AddScoped<IActiveDirectoryContext, ActiveDirectoryContext>();
            services.AddScoped<IResourcePositionSubservice, ResourcePositionSubservice>();
            services.AddScoped<IActiveDirectoryContextProvider, ActiveDirectoryContextProvider>();
            services.AddScoped<IActiveDirectorySubservice, ActiveDirectorySubservice>();
            services.AddScoped<IActiveDirectoryUserTypeMappingSubservice, ActiveDirectoryUserTypeMappingSubservice>();
            services.AddScoped<IActiveDirectoryMappingSubservice, ActiveDirectoryMappingSubservice>();
            services.AddScoped<IActiveDirectoryLoginParser, ActiveDirectoryLoginParser>();
            services.AddScoped<IActiveDirectoryCacheRefreshSubservice, ActiveDirectoryCacheRefreshSubservice>();
            // Agent jobs such as this one are scoped, so whatever runs them must resolve them from
            // an IServiceScope. Resolving a scoped service from the root provider throws when
            // scope validation is on.
            services.AddScoped<IActiveDirectoryCacheRefreshAgentJob, ActiveDirectoryCacheRefreshAgentJob>();
            services.AddScoped<IActiveDirectoryAuthorizationProxyService, ActiveDirectoryAuthorizationProxyService>();
            services.AddScoped<IActiveDirectoryCacheRefreshSynchronizationSubservice, ActiveDirectoryCacheRefreshSynchronizationSubservice>();
            services.AddScoped<IActiveDirectoryLoginDetailsService, ActiveDirectoryLoginDetailsService>();
            services.AddScoped<IMacAddressProviderService, MacAddressProviderService>();
            services.AddScoped<ICurrentDatabaseNameProviderService, CurrentDatabaseNameProviderService>();
            services.AddScoped<IUserProfileService, UserProfileService>();
            services.AddScoped<IAdministrativeEntityService, AdministrativeEntityService>();
            services.AddScoped<IResourceFormSubservice, ResourceFormSubservice>();
            services.AddScoped<IResourceViewService, ResourceViewService>();
            services.AddScoped<ISiteAdminService, SiteAdminService>();
            services.AddScoped<IResourceGroupTemplateService, ResourceGroupTemplateService>();
            services.AddScoped<IResourceAuxiliaryDataService, ResourceAuxiliaryDataService>();
            services.AddScoped<IResourceGroupService, ResourceGroupService>();
            services.AddScoped<IResourceGroupNameHintService, ResourceGroupNameHintService>();
            services.AddScoped<IFileContractService, FileContractService>();
            services.AddScoped<IResourceSSRDataService, ResourceSSRDataService>();
            services.AddScoped<ISSRPersonFoundMarkerSubservice, SSRPersonFoundMarkerSubservice>();
            services.AddScoped<IEntityHistoryService, EntityHistoryService>();
            // One operation context per scope, shared by every service resolved in that scope.
            services.AddScoped<IOperationContext, OperationContext>();
            // SettingsContext is registered by concrete class, so it is requested by its own type,
            // with one instance per scope.
            services.AddScoped<SettingsContext>();
            services.AddScoped<IAvailableMessageReceiversAndSendersRequestAdder, AvailableMessageReceiversAndSendersRequestAdder>();

            // Translation overwrites and localization are singletons: one instance each for the
            // process, shared by every scope and thread.
            services.AddSingleton<ITranslationOverwriteService, TranslationOverwriteService>();

            services.AddSingleton<ILocalizationProvider, LocalizationProvider>();

            services.AddScoped<IInitialDataService, InitialDataService>();

            // The object-creator and tree-builder bindings are closed generic registrations. Each
            // one maps exactly one pair of type arguments, so a request for any other pair finds
            // no registration.
            services.AddScoped<IObjectCreatorService<LoginDepartmentContract, LoginDepartmentWithChildrenContract>, LoginDepartmentWithChildrenContractCreatorService>();
            // DepartmentStation here is the entity type chosen by the alias at the top of the
            // file. A consumer must request exactly
            // IObjectCreatorService<DomainModel.Entitites.DepartmentStation, DepartmentsContract>,
            // and the tree builder below is closed over the same pair.
            services.AddScoped<IObjectCreatorService<DepartmentStation, DepartmentsContract>, DepartmentsContractCreatorService>();
            services.AddScoped<ITreeBuilderService<DepartmentStation, DepartmentsContract>, DepartmentsContractTreeBuilderService>();

            // The map layer groups use the same creator and tree-builder pairing, closed over the
            // aliased MapPredefinedLayerGroup entity.
            services.AddScoped<IObjectCreatorService<MapPredefinedLayerGroup, GetMapPredefinedLayerGroupContract>, MapLayerGroupsContractCreatorService>();
            services.AddScoped<ITreeBuilderService<MapPredefinedLayerGroup, GetMapPredefinedLayerGroupContract>, GetMapPredefinedLayerGroupContractTreeBuilderService>();

            services.AddScoped<IObjectCreatorService<LandmarkObjectCategory, ObjectCategoryTreeContract>, ObjectCategoryContractCreatorService>();
            services.AddScoped<ITreeBuilderService<LandmarkObjectCategory, ObjectCategoryTreeContract>, ObjectCategoryContractTreeBuilderService>();

            // Pairs with the login department creator registered above; both are closed over
            // LoginDepartmentContract and LoginDepartmentWithChildrenContract.
            services.AddScoped<ITreeBuilderService<LoginDepartmentContract, LoginDepartmentWithChildrenContract>, LoginDepartmentWithChildrenContractTreeBuilderService>();
            
            // There is one sorter binding per entity type, so IItemsWithParentSorterService<T>
            // exists only for DepartmentStation and OrganogramArea.
            services.AddScoped<IItemsWithParentSorterService<DepartmentStation>, DepartmentsWithParentSorterService>();
            services.AddScoped<IItemsWithParentSorterService<OrganogramArea>, OrganogramsWithParentSorterService>();

            // This call is the only place where configuration is used. Its position among the
            // scoped bindings does not affect resolution, because the container is built only
            // after all registrations. Only the relative order of registrations of the same
            // service type, or of hosted services, matters; any hosted service added inside starts
            // after the two registered at the top.
            AddHostedServices(services, configuration);
            services.AddScoped<IMapPredefinedLayerService, MapPredefinedLayerService>();
            services.AddScoped<IMapPredefinedLayerGroupService, MapPredefinedLayerGroupService>();
            services.AddScoped<IMapLayerFileSubservice, MapLayerFileSubservice>();
            
            services.AddScoped<IUrlHelperSubservice, UrlHelperSubservice>();
            services.AddScoped<ILandmarkObjectCardReportSubservice, LandmarkObjectCardReportSubservice>();
            services.AddScoped<IReportsService, ReportsService>();
            services.AddScoped<IAgentsConfigurationService, AgentsConfigurationService>();
            services.AddScoped<IElsMissionService, ElsMissionService>();
            services.AddScoped<IElsMissionCleanerSubservice, ElsMissionCleanerSubservice>();
            // Jobs registered here are scoped like the other services, so they need a scope to be
            // resolved.
            services.AddScoped<IMissionArchiveJob, MissionArchiveJob>();
            services.AddScoped<IExtendedPropertyServices, ExtendedPropertyServices>();
            services.AddScoped<IExtendedPropertySynchronizationSubservice, ExtendedPropertySynchronizationSubservice>();
            services.AddScoped<IMessageTypeTextFormatterService, MessageTypeTextFormatterService>();
            services.AddScoped<ISystemSettingsService, SystemSettingsService>();
            services.AddScoped<IReportViewerProvider, ReportViewerProvider>();
            services.AddScoped<ISiteSettingsService, SiteSettingsService>();
            services.AddScoped<IAppSettingsService, AppSettingsService>();
            services.AddScoped<IActiveDirectorySettingsService, ActiveDirectorySettingsService>();
            services.AddScoped<IActiveDirectoryUserTypesService, ActiveDirectoryUserTypesService>();
            services.AddScoped<IElsCleanerAgentJob, ElsCleanerAgentJob>();
            services.AddScoped<IUserArcgisAccountSubservice, UserArcgisAccountSubservice>();
            services.AddScoped<ICmdxImportService, CmdxImportService>();
            services.AddScoped<ICmdxImportFileLoaderService, CmdxImportFileLoaderService>();
            services.AddScoped<ICxdfImportService, CxdfImportService>();
            services.AddScoped<ICxdfExportService, CxdfExportService>();
            services.AddScoped<ICxdfExportTreeService, CxdfExportTreeService>();
            services.AddScoped<ICxdfExportTreeItemService, CxdfExportTreeItemService>();
            services.AddScoped<ICxdfExportFileService, CxdfExportFileService>();
            services.AddScoped<IResolveNoneExistsDependenciesService, ResolveNoneExistsDependenciesService>();
            services.AddScoped<IRemovePropertyValueService, RemovePropertyValueService>();
            // Each resolver is registered by its concrete class, one per kind of referenced
            // entity, and is requested by that class; this method registers no shared interface
            // for them.
            services.AddScoped<NoneExistsAlarmKeywordResolverService>();
            services.AddScoped<NoneExistsDistrictResolverService>();
            services.AddScoped<NoneExistsPersonnelResolverService>();
            services.AddScoped<NoneExistsDepartmentResolverService>();
            services.AddScoped<NoneExistsMissionPriorityResolverService>();
            services.AddScoped<NoneExistsMissionResolverService>();
            services.AddScoped<NoneExistsRadioChannelResolverService>();
            services.AddScoped<NoneExistsResourceGroupTemplateResolverService>();
            services.AddScoped<NoneExistsResourceTypeResolverService>();
            services.AddScoped<NoneExistsSpecialEquipmentResolverService>();
            services.AddScoped<NoneExistsRoleResolverService>();
            services.AddScoped<NoneExistsSymboleResolverService>();
            services.AddScoped<NoneExistsVictimTriageLocationResolverService>();
            services.AddScoped<NoneExistsMessageSubTypeResolverService>();
            services.AddScoped<NoneExistsMessageTypeResolverService>();
            services.AddScoped<NoneExistsLandmarkObjectResolverService>();
            services.AddScoped<NoneExistsUserResolverService>();
            // This binds the Cxdf loader interface. The similar line further up binds the Cmdx
            // loader interface, which is a different service type, so the two do not override each
            // other.
            services.AddScoped<ICxdfImportFileLoaderService, CxdfImportFileLoaderService>();
            services.AddScoped<IBranemexSettingsService, BranemexSettingsService>();
            services.AddScoped<IBraneMexLiveApiUserService, BraneMexLiveApiUserService>();
            services.AddScoped<ILogsCleanerAgentJob, LogsCleanerAgentJob>();

            // Typed client registration: RabbitMqManagementService is created with an HttpClient
            // from the client factory, and this configure action runs each time such a client is
            // created. Settings are therefore read when the client is made, not once at startup,
            // so changed broker settings reach clients created afterwards.
            services.AddHttpClient<IRabbitMqManagementService, RabbitMqManagementService>((sp, client) =>
            {
                // The management URL and credentials come from the synchronization settings
                // service, resolved from sp at the moment a client is created.
                var synchronizationSettingsService = sp.GetRequiredService<ISynchronizationSettingsService>();
                var settings = synchronizationSettingsService.GetSynchronizationQueueBrokerConnectionSettings();

                // The return value of TryCreate is not checked. If ManagementUrl is missing or not
                // absolute, baseUri is null and BaseAddress stays unset, so requests that use
                // relative URIs cannot be resolved against a base.
                Uri.TryCreate(settings.ManagementUrl, UriKind.Absolute, out var baseUri);
                client.BaseAddress = baseUri;
                // A request that takes longer than ten seconds is cancelled by HttpClient, and the
                // call throws TaskCanceledException.
                client.Timeout = TimeSpan.FromSeconds(10);

                // Basic credentials are the string "username:password" encoded as UTF-8 and then
                // Base64. For example, user "a" with password "b" gives "a:b", whose bytes 0x61
                // 0x3A 0x62 encode to "YTpi". The first colon separates the two parts, so a
                // username that contains a colon would be split in the wrong place.
                var basicAuth = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes($"{settings.ManagementUsername}:{settings.ManagementPassword}"));
                // The Authorization header is set on DefaultRequestHeaders, so every request sent
                // through this client carries the credentials.
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", basicAuth);
                // Because the configure action runs once for each new client, each client gets the
                // JSON Accept header exactly once.
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            });
            services.AddScoped<IOrganogramHistorySubservice, OrganogramHistorySubservice>();

            services.AddScoped<ISynchronizationConfigurationService, SynchronizationConfigurationService>();
            services.AddScoped<ISynchronizationConfigurationValidationService, SynchronizationConfigurationValidationService>();
            services.AddScoped<ISynchronizationControllingService, SynchronizationControllingService>();
            services.AddScoped<IResourceStreamService, ResourceStreamService>();
            services.AddScoped<IMobileDeviceService, MobileDeviceService>();
            // The retrieving service is scoped, while the configuration cache registered below is
            // a singleton, so cached configuration is shared across all scopes and requests.
            services.AddScoped<ISynchronizationConfigurationRetrievingService, SynchronizationConfigurationRetrievingService>();
            services.AddScoped<ISynchronizationClientMissionAccessSubservice, SynchronizationClientAvailableDepartmentStationSubservice>();
            // One cache for the process; every scope that asks for
            // ISynchronizationConfigurationCacheService sees the same instance.
            services.AddSingleton<ISynchronizationConfigurationCacheService, SynchronizationConfigurationCacheService>();

            services.AddScoped<IResourceStreamSynchronizationSubservice, ResourceStreamSynchronizationSubservice>();
            services.AddScoped<IBranemexLiveApiSwitchCameraClient, BranemexLiveApiSwitchCameraClient>();
            services.AddScoped<IBlockedFileExtensionService, BlockedFileExtensionService>();
            services.AddScoped<ILicenseActivationSavingService, LicenseActivationSavingService>();
            services.AddScoped<ILicenseActivationLoadingService, LicenseActivationLoadingService>();
            services.AddScoped<ILicenseManagementClientService, LicenseManagementClientService>();
            // Activation mutex state is a singleton, while the license services around it are
            // scoped. Every scope, and so every concurrent request, reads and changes the same
            // state object.
            services.AddSingleton<IActivationMutexStateProvider, ActivationMutexStateProvider>();
            services.AddScoped<ILicenseManager, LicenseManager>();
            services.AddScoped<ILicenseCulVerificationService, LicenseCulVerificationService>();
            services.AddScoped<IMissionResourceStaticMapMarkerSubservice, MissionResourceStaticMapMarkerSubservice>();
            services.AddScoped<IVideoStreamUrlService, VideoStreamUrlService>();
            services.AddScoped<IMissionCheckListService, MissionCheckListService>();
            services.AddScoped<IMissionCheckListInitializationService, MissionCheckListInitializationService>();
            services.AddScoped<IAttachmentValidationService, AttachmentValidationService>();
            // AddMap is another helper of this partial class, called in the middle of the list;
            // its own registrations are added at this point in the order.
            AddMap(services);
            // These bindings target the reporting library's abstract types, so code that resolves
            // ReportStorageWebExtension, the report resolver, the data source injector or the
            // preview customization service from the container receives these implementations, one
            // per scope.
            services.AddScoped<ReportStorageWebExtension, DataBaseReportStorageWebExtension>();
            services.AddScoped<IWebDocumentViewerReportResolver, WebDocumentViewerReportResolver>();
            services.AddScoped<IObjectDataSourceInjector, ObjectDataSourceInjector>();
            services.AddScoped<PreviewReportCustomizationService, CustomPreviewReportCustomizationService>();
            services.AddScoped<ISystemVariablesService, SystemVariablesService>();
            services.AddScoped<IReskriverService, ReskriverService>();
            // global:: makes name lookup start at the root namespace. Inside namespace
            // DomainServices.ServicesConfiguration, Interfaces.Filter would otherwise be searched
            // for under DomainServices.Interfaces first.
            services.AddScoped<global::Interfaces.Filter.IFilterService, FilterService>();

            services.AddScoped<IMANVService, MANVService>();

            // global:: pins the lookup to the root DomainServices namespace, so the implementation
            // is found by its full name regardless of any nested namespace of the same name.
            services.AddScoped<IInventoryService, global::DomainServices.LogisticModule.InventoryService>();
            services.AddScoped<IMaterialRequestService, MaterialRequestService>();
            services.AddScoped<IMaterialOrderService, MaterialOrderService>();
            services.AddScoped<IMaterialNotificationService, MaterialNotificationService>();
            services.AddScoped<ISupplierService, SupplierService>();
            services.AddScoped<IExternalOrderService, ExternalOrderService>();

            // The remaining helpers of this partial class run last. If any of them registers a
            // service type that is already registered above, its binding becomes the last one, so
            // it is what a single resolve returns, and an IEnumerable resolve sees both.
            AddMessaging(services);
            AddLandmarkServices(services);
            AddSynchronizationServices(services);
            AddSiteSettings(services);
            AddDepartmentSettings(services);
            AddUserSettings(services);
            AddCsvImporting(services);
            AddEmailing(services);
            AddTemplates(services);
            AddIntegrations(services);
            AddSimulation(services);
            AddHistory(services);
        }
    }
}
