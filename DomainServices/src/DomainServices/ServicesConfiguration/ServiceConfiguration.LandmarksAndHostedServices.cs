/*
 * Registers landmark-object services and background workers with the dependency injection
 * container through two private extension methods on IServiceCollection, which can only be called
 * from within the partial ServiceConfiguration class. AddLandmarkServices adds scoped services for
 * landmark objects, their documents, tasks, reports and UI settings, a group of search filters
 * that share one service type, and singleton import containers. AddHostedServices adds singleton
 * request containers, scoped job item handlers keyed by request and result DTO pairs, the hosted
 * processors and agents the host starts, and startup jobs. One configuration flag decides whether
 * an Active Directory cache refresh agent is added.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Dto.Container.MessageNumbering;
using DomainServices.Dto.Container.MissionResource;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Dto.Synchronization.RefreshJobs;
using DomainServices.Interfaces.Administration.ActiveDirectory;
using DomainServices.Interfaces.Administration.CmdxImport;
using DomainServices.Interfaces.Administration.CsvImport;
using DomainServices.Interfaces.Administration.CxdfImport;
using DomainServices.Interfaces.Administration.Logs;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Administration.Reports;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Access;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.ObjectManagement.Tasks;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Resources.Access;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Interfaces.Synchronization.RefreshJobs;
using DomainServices.Repositories.Filters;
using DomainServices.Repositories.ObjectManagement;
using DomainServices.Services;
using DomainServices.Services.Administration.ActiveDirectory;
using DomainServices.Services.Administration.CmdxImport;
using DomainServices.Services.Administration.CsvImport;
using DomainServices.Services.Administration.Licenses;
using DomainServices.Services.Administration.Logs;
using DomainServices.Services.Administration.ObjectManagement;
using DomainServices.Services.Administration.Report;
using DomainServices.Services.Administration.Resources;
using DomainServices.Services.Administration.Users;
using DomainServices.Services.DocumentArchive;
using DomainServices.Services.Emailing;
using DomainServices.Services.HostedService;
using DomainServices.Services.HostedServices;
using DomainServices.Services.Maps;
using DomainServices.Services.Maps.Access;
using DomainServices.Services.Messages;
using DomainServices.Services.Messages.Access;
using DomainServices.Services.Messages.Internal;
using DomainServices.Services.Messages.RequestHandling;
using DomainServices.Services.ObjectManagement;
using DomainServices.Services.ObjectManagement.Tasks;
using DomainServices.Services.Resources;
using DomainServices.Services.Resources.Access;
using DomainServices.Services.Security;
using DomainServices.Services.Simulation;
using DomainServices.Services.Synchronization.Administration;
using DomainServices.Services.Synchronization.RefreshJobs;
using Dto.Missions;
using Interfaces.CommonServices;
using Interfaces.Missions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Services.CommonServices;
using Services.HostedServices;
using Services.Missions;
using Services.Security;
using Services.Synchronization;
using DomainServices.Services.Administration.CxdfImport;

namespace DomainServices.ServicesConfiguration
{
    public static partial class ServiceConfiguration
    {
        /// <summary>
        /// Each AddScoped registration here yields one instance per DI scope, so services resolved
        /// in the same scope share state and services in different scopes do not.
        /// </summary>
        private static void AddLandmarkServices(this IServiceCollection services)
        {
            services.AddScoped<ILandmarkObjectDataService, LandmarkObjectDataService>();
            services.AddScoped<ILandmarkObjectShareService, LandmarkObjectShareService>();
            services.AddScoped<IDocumentArchiveShareService, DocumentArchiveShareService>();
            services.AddScoped<ILandmarkObjectContactService, LandmarkObjectContactService>();
            services.AddScoped<ILandmarkObjectFireDepartmentService, LandmarkObjectFireDepartmentService>();
            services.AddScoped<ILandmarkObjectHazardService, LandmarkObjectHazardService>();
            services.AddScoped<ILandmarkObjectRescueService, LandmarkObjectRescueService>();
            services.AddScoped<ILandmarkObjectManagerTaskService, LandmarkObjectManagerTaskService>();
            services.AddScoped<ILandmarkObjectNotificationService, LandmarkObjectNotificationService>();
            services.AddScoped<ILandmarkObjectManagerTaskAttachmentSubservice, LandmarkObjectManagerTaskAttachmentSubservice>();
            services.AddScoped<IDocxWordReplacerService, DocxWordReplacerService>();
            services.AddScoped<ILandmarkObjectManagerTaskTemplateFileProviderService, LandmarkObjectManagerTaskTemplateFileProviderService>();

            // All ten filters are registered under the same service type,
            // EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>. Resolving IEnumerable
            // of that type returns every one of them in this order, while resolving the single
            // type returns only the last one registered, LandmarkObjectSearchTextFilter. Adding a
            // filter takes one more line of this form, and removing a line drops that filter from
            // the enumeration.
            services.AddScoped<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>, LandmarkObjectAbbreviationFilter>();
            services.AddScoped<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>, LandmarkObjectCitiesFilter>();
            services.AddScoped<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>, LandmarkObjectIdsFilter>();
            services.AddScoped<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>, LandmarkObjectPostCodesFilter>();
            services.AddScoped<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>, LandmarkObjectNameFilter>();
            services.AddScoped<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>, LandmarkObjectEquipmentFilter>();
            services.AddScoped<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>, LandmarkObjectCategoryFilter>();
            services.AddScoped<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>, LandmarkObjectTypesFilter>();
            services.AddScoped<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>, LandmarkObjectAddressFilter>();
            services.AddScoped<EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>, LandmarkObjectSearchTextFilter>();

            // Document type, file and document services are registered together with the document
            // type synchronization subservice so the whole document group can be resolved in any
            // scope.
            services.AddScoped<ILandmarkObjectDocumentTypeService, LandmarkObjectDocumentTypeService>();
            services.AddScoped<ILandmarkObjectDocumentFileService, LandmarkObjectDocumentFileService>();
            services.AddScoped<ILandmarkObjectDocumentService, LandmarkObjectDocumentService>();
            services.AddScoped<ILandmarkObjectDocumentTypeSynchronizationSubservice, LandmarkObjectDocumentTypeSynchronizationSubservice>();

            services.AddScoped<ILandmarkObjectSettingsService, LandmarkObjectSettingsService>();
            services.AddScoped<IObjectCategoryService, ObjectCategoryService>();
            services.AddScoped<ILandmarkObjectPredefinedTaskService, LandmarkObjectPredefinedTaskService>();

            services.AddScoped<ILandmarkObjectPredefinedTaskSynchronizationSubservice, LandmarkObjectPredefinedTaskSynchronizationSubservice>();

            // The synchronization subservices are scoped like the rest, so each synchronization
            // run that creates its own scope gets fresh instances.
            services.AddScoped<ILandmarkObjectSynchronizationSubservice, LandmarkObjectSynchronizationSubservice>();

            services.AddScoped<IReportLogoFileService, ReportLogoFileService>();
            services.AddScoped<IReportSettingsService, ReportSettingsService>();

            services.AddScoped<IUiSettingsService, UiSettingsService>();

            // These import containers are singletons: one instance lives for the whole container
            // lifetime and is shared by all scopes and hosted services, so anything they hold
            // persists between requests. A singleton must not take a scoped service through its
            // constructor, because with scope validation on the container throws when resolving
            // it.
            services.AddSingleton<IImportCxdfContainer, ImportCxdfContainer>();
            services.AddSingleton<IImportCmdxContainer, ImportCmdxContainer>();
            services.AddSingleton<ICsvImportContainer, CsvImportContainer>();
        }
        /// <summary>
        /// The configuration argument is read only for the UseActiveDirectoryAuthentication flag at
        /// the end.
        /// </summary>
        private static void AddHostedServices(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddSingleton<IHostedServiceSiteClaimsProvider, HostedServiceSiteClaimsProvider>();
            
            // The request containers are singletons so that the hosted processors, which
            // AddHostedService also registers as singletons, and any scoped code that resolves
            // them all share the same instance.
            services.AddSingleton<IMapOvertakingRequestsContainer, MapOvertakingRequestsContainer>();
            services.AddSingleton<ICulOvertakingRequestsContainer, CulOvertakingRequestsContainer>();
            services.AddSingleton<IMapStreamingRequestContainer, MapStreamingRequestContainer>();
            services.AddSingleton<IMissionResourceChangeStatusRequestsContainer, MissionResourceChangeStatusRequestsContainer>();
            services.AddSingleton<IAssignMessageNumberRequestContainer, AssignMessageNumberRequestContainer>();
            services.AddSingleton<IMessageExistenceRequestContainer, MessageExistenceRequestContainer>();
            services.AddSingleton<IMessageChangeNotifierRequestContainer, MessageChangeNotifierRequestContainer>();
            services.AddSingleton<IAvailableMessageReceiversAndSendersRequestContainer, AvailableMessageReceiversAndSendersRequestContainer>();
            services.AddSingleton<IMissionEventSynchronizationRefreshRequestContainer, MissionEventSynchronizationRefreshRequestContainer>();
            
            // MissionEndShareContainer can be resolved both through IMissionEndShareContainer and
            // as its concrete type. These are two separate scoped registrations, so within one
            // scope each of them creates its own instance.
            services.AddScoped<IMissionEndShareContainer, MissionEndShareContainer>();
            services.AddScoped<MissionEndShareContainer, MissionEndShareContainer>();

            // Each handler is registered against IJobItemHandler closed over a request DTO and a
            // result DTO, so a consumer picks its handler by those two types. The request types
            // match the containers registered above. Because the handlers are scoped, a singleton
            // cannot receive them through its constructor and has to resolve them from a scope it
            // creates.
            services.AddScoped<IJobItemHandler<MissionEndShareDto, MissionEndShareResultDto>, MissionEndShareHandler>();
            services.AddScoped<IJobItemHandler<AssignMessageNumberRequestDto, AssignMessageNumberResultDto>, AssignMessageNumberRequestHandler>();
            services.AddScoped<IJobItemHandler<MapOvertakingRequestDto, MapOvertakingResultDto>, MapOvertakingRequestHandler>();
            services.AddScoped<IJobItemHandler<CulOvertakingRequestDto, CulOvertakingResultDto>, CulOvertakingRequestHandler>();
            services.AddScoped<IJobItemHandler<MapStreamingRequestDto, MapStreamingResultDto>, MapStreamingRequestHandler>();
            services.AddScoped<IJobItemHandler<MissionResourceChangeStatusRequestDto, MissionResourceChangeStatusResultDto>, MissionResourceChangeStatusRequestHandler>();
            services.AddScoped<IJobItemHandler<MessageExistenceRequestDto, MessageExistenceResultDto>, MessageExistenceRequestHandler>();
            services.AddScoped<IJobItemHandler<AvailableMessageReceiversAndSendersRequestDto, AvailableMessageReceiversAndSendersResultDto>, AvailableMessageReceiversAndSendersRequestHandler>();
            services.AddScoped<IJobItemHandler<MessageChangeNotifierRequestDto, MessageChangeNotifierResultDto>, MessageChangeNotifierRequestHandler>();
            services.AddScoped<IJobItemHandler<MissionEventSynchronizationRefreshRequestDto, MissionEventSynchronizationRefreshResultDto>, MissionEventSynchronizationRefreshRequestHandler>();
            
            // AddHostedService registers each type as a singleton IHostedService. The host calls
            // StartAsync on them in registration order when it starts and StopAsync in reverse
            // order when it stops, so moving a line here changes when that service starts relative
            // to the others.
            services.AddHostedService<ExpiredMapOvertakingRequestsProcessor>();
            services.AddHostedService<ExpiredCulOvertakingRequestsProcessor>();
            services.AddHostedService<ExpiredMapStreamingRequestProcessor>();
            services.AddHostedService<MissionResourceChangeStatusRequestsProcessor>();
            services.AddHostedService<AssignMessageNumberRequestProcessor>();
            services.AddHostedService<MessageExistenceRequestProcessor>();
            
            // MissionEndShareProcessor, a singleton, sits beside the scoped
            // MissionEndShareContainer and MissionEndShareHandler, so it can only reach them
            // through a scope of its own.
            services.AddHostedService<MissionEndShareProcessor>();
            
            services.AddHostedService<AvailableMessageReceiversAndSendersRequestProcessor>();
            services.AddHostedService<MessageChangeNotifierRequestProcessor>();
            services.AddHostedService<MissionEventSynchronizationRefreshJobProcessor>();

            // Both jobs share the IStartupJob service type, so a consumer of
            // IEnumerable<IStartupJob> receives them in this order, AssignMessageNumberStartupJob
            // first. They are scoped, so each resolution scope gets its own instances.
            services.AddScoped<IStartupJob, AssignMessageNumberStartupJob>();
            services.AddScoped<IStartupJob, SendApplicationVersionStartupJob>();
            
            // StartupJobsRunner is registered after every processor above, so its StartAsync is
            // called after theirs.
            services.AddHostedService<StartupJobsRunner>();
            
            services.AddHostedService<EmailAgent>();
            services.AddHostedService<EmailReceiverAgent>();
            services.AddHostedService<ActivationMutexAgent>();
            // The type is written with its full namespace because DomainServices.Services.Missions
            // is not among the using directives; the Services.Missions directive refers to a
            // different root namespace.
            services.AddHostedService<DomainServices.Services.Missions.ElsCleanerAgent>();
            
            // Like the other cleaner agents, these run for the lifetime of the host as singletons,
            // separate from any request scope.
            services.AddHostedService<UserRefreshTokenCleanerAgent>();
            services.AddHostedService<MasterEventsCleanerAgent>();
            
            services.AddHostedService<LogsCleanerAgent>();

            services.AddHostedService<ImportCxdfHostedService>();
            services.AddHostedService<ImportCmdxHostedService>();
            
            // RabbitMQConnectionKeeper is added before SynchronizationLoadBalancer and
            // DistributedSystemHostedService, so its StartAsync is called before theirs.
            services.AddHostedService<RabbitMQConnectionKeeper>();
            services.AddHostedService<SynchronizationLoadBalancer>();

            services.AddHostedService<DistributedSystemHostedService>();

            // GetValue<bool> returns false when the key is missing, so the agent is added only
            // when the setting is explicitly true. A value that cannot be converted to bool makes
            // it throw. The flag is read once while services are registered, so changing it later
            // needs a restart to take effect.
            if (configuration.GetValue<bool>("UseActiveDirectoryAuthentication"))
            {
                services.AddHostedService<ActiveDirectoryCacheRefreshAgent>();
            }
        }
    }
}
