/*
 * Registers the synchronization layer with the dependency-injection container: master and client
 * event consumers, state and queue managers, event providers, event storage, transport providers,
 * the per-entity event creators and synchronization subservices, and the hosted services that run
 * in the background. A single extension method adds service descriptors in sequence, and instances
 * are built later, when the provider first resolves each one. Most services are scoped, so each
 * resolution scope gets its own instance. A few holders of history, cache, queue, claims and
 * transport state are singletons that live for the whole process. Event creators are added many
 * times under one shared interface so consumers can take them as an enumerable, and registration
 * order decides both the enumeration order and which implementation a single-instance request
 * receives.
 */
using AMQPTransportProvider = DomainServices.Services.Synchronization.Internal.AMQPTransportProvider;
using CommunicationDeviceSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.CommunicationDeviceSynchronizationEventCreator;
using ExtendedPropertySynchronizationEventCreator = Services.Synchronization.Creators.ExtendedPropertySynchronizationEventCreator;
using LandmarkObjectCategorySynchronizationEventCreator = Services.Synchronization.Creators.LandmarkObjectCategorySynchronizationEventCreator;
using LandmarkObjectPredefinedTaskSynchronizationEventCreator = Services.Synchronization.Creators.LandmarkObjectPredefinedTaskSynchronizationEventCreator;
using LandmarkObjectTypeSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.LandmarkObjectTypeSynchronizationEventCreator;
using BraneMexLiveApiUserSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.BraneMexLiveApiUserSynchronizationEventCreator;
using MissionCheckListSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.MissionCheckListSynchronizationEventCreator;
using MissionMapsSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.MissionMapsSynchronizationEventCreator;
using MissionOrganogramSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.MissionOrganogramSynchronizationEventCreator;
using MissionResourceSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.MissionResourceSynchronizationEventCreator;
using MissionShareConfigurationSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.MissionShareConfigurationSynchronizationEventCreator;
using MissionSimulationEntitiesSynchronizationEventCreator = Services.Synchronization.Creators.MissionSimulationEntitiesSynchronizationEventCreator;
using MissionSpecialEquipmentSynchronizationEventCreator = Services.Synchronization.Creators.MissionSpecialEquipmentSynchronizationEventCreator;
using MissionSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.MissionSynchronizationEventCreator;
using MissionCrmShiftScheduleSynchronizationEventCreator = Services.Synchronization.Creators.MissionCrmShiftScheduleSynchronizationEventCreator;
using MissionMessagesSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.MissionMessagesSynchronizationEventCreator;
using MissionDamageSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.MissionDamageSynchronizationEventCreator;
using MissionVictimsSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.MissionVictimsSynchronizationEventCreator;
using MissionEnforcementSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.MissionEnforcementSynchronizationEventCreator;
using MissionPrioritySynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.MissionPrioritySynchronizationEventCreator;
using OrganogramAbbreviationSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.OrganogramAbbreviationSynchronizationEventCreator;
using PredefinedMessageSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.PredefinedMessageSynchronizationEventCreator;
using RadioChannelSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.RadioChannelSynchronizationEventCreator;
using ReportSynchronizationEventCreator = Services.Synchronization.Creators.ReportSynchronizationEventCreator;
using ResourceSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.ResourceSynchronizationEventCreator;
using ResourceTelemetryDataSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.ResourceTelemetryDataSynchronizationEventCreator;
using ResourceViewSynchronizationEventCreator = Services.Synchronization.Creators.ResourceViewSynchronizationEventCreator;
using SymbolSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.SymbolSynchronizationEventCreator;
using UserSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.UserSynchronizationEventCreator;
using VictimTriageLocationSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.VictimTriageLocationSynchronizationEventCreator;
using VictimDiagnoseHintSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.VictimDiagnoseHintSynchronizationEventCreator;
using VictimObservationHintSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.VictimObservationHintSynchronizationEventCreator;
using VictimTelemetryDataSynchronizationEventCreator = DomainServices.Services.Synchronization.Creators.VictimTelemetryDataSynchronizationEventCreator;
using LandmarkObjectDocumentTypeSynchronizationEventCreator = Services.Synchronization.Creators.LandmarkObjectDocumentTypeSynchronizationEventCreator;
using LandmarkObjectSyncronizationEventCreator = Services.Synchronization.Creators.LandmarkObjectSyncronizationEventCreator;
using GeneralDocumentArchiveSyncronizationEventCreator = Services.Synchronization.Creators.GeneralDocumentArchiveSyncronizationEventCreator;
using ILandmarkObjectSyncronizationEventCreator = Interfaces.Synchronization.Creators.ILandmarkObjectSyncronizationEventCreator;
using IGeneralDocumentArchiveSyncronizationEventCreator = Interfaces.Synchronization.Creators.IGeneralDocumentArchiveSyncronizationEventCreator;
using IResourceViewSynchronizationEventCreator = Interfaces.Synchronization.Creators.IResourceViewSynchronizationEventCreator;
using IReportSynchronizationEventCreator = Interfaces.Synchronization.Creators.IReportSynchronizationEventCreator;
using IResourceViewSynchronizationSubservice = Interfaces.Synchronization.Administration.IResourceViewSynchronizationSubservice;
using ICitiesSynchronizationSubservice = Interfaces.Synchronization.Administration.ICitiesSynchronizationSubservice;
using IAddressSynchronizationSubservice = Interfaces.Synchronization.Administration.IAddressSynchronizationSubservice;
using IReportSynchronizationSubservice = Interfaces.Synchronization.Administration.IReportSynchronizationSubservice;
using ICrmShiftScheduleSynchronizationService = Interfaces.Mission.ICrmShiftScheduleSynchronizationService;
using ICrmTimelineEventSynchronizationSubservice = Interfaces.Mission.ICrmTimelineEventSynchronizationSubservice;
using AddressSynchronizationSubservice = Services.Synchronization.Administration.AddressSynchronizationSubservice;
using AlarmDetailSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.AlarmDetailSynchronizationSubservice;
using CitiesSynchronizationSubservice = Services.Synchronization.Administration.CitiesSynchronizationSubservice;
using CountiesSynchronizationSubservice = Services.Synchronization.Administration.CountiesSynchronizationSubservice;
using DepartmentStationSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.DepartmentStationSynchronizationSubservice;
using DistrictSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.DistrictSynchronizationSubservice;
using AlarmKeywordSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.AlarmKeywordSynchronizationSubservice;
using CheckListSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.CheckListSynchronizationSubservice;
using CommunicationDeviceSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.CommunicationDeviceSynchronizationSubservice;
using MapPredefinedLayerGroupSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.MapPredefinedLayerGroupSynchronizationSubservice;
using MapPredefinedLayerSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.MapPredefinedLayerSynchronizationSubservice;
using MessageReceiverGroupSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.MessageReceiverGroupSynchronizationSubservice;
using MessageSubTypeSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.MessageSubTypeSynchronizationSubservice;
using MessageTypeSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.MessageTypeSynchronizationSubservice;
using ObjectCategorySynchronizationSubservice = DomainServices.Services.Synchronization.Administration.ObjectCategorySynchronizationSubservice;
using PersonnelSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.PersonnelSynchronizationSubservice;
using PredefinedMessageSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.PredefinedMessageSynchronizationSubservice;
using RadioChannelSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.RadioChannelSynchronizationSubservice;
using ReportSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.ReportSynchronizationSubservice;
using ResourceGroupNameHintSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.ResourceGroupNameHintSynchronizationSubservice;
using ResourceGroupTemplateSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.ResourceGroupTemplateSynchronizationSubservice;
using ResourceTypeSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.ResourceTypeSynchronizationSubservice;
using ResourceViewSynchronizationSubservice = Services.Synchronization.Administration.ResourceViewSynchronizationSubservice;
using RoleSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.RoleSynchronizationSubservice;
using SpecialEquipmentSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.SpecialEquipmentSynchronizationSubservice;
using VictimDiagnoseHintSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.VictimDiagnoseHintSynchronizationSubservice;
using VictimObservationHintSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.VictimObservationHintSynchronizationSubservice;
using VictimTriageLocationSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.VictimTriageLocationSynchronizationSubservice;
using BraneMexLiveApiUserSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.BraneMexLiveApiUserSynchronizationSubservice;
using VideoStreamUrlSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.VideoStreamUrlSynchronizationSubservice;
using VictimTelemetryDataSynchronizationSubservice = DomainServices.Services.Synchronization.Administration.VictimTelemetryDataSynchronizationSubservice;
using OrganogramSynchronizationSubservice = DomainServices.Services.MissionServices.Organogram.OrganogramSynchronizationSubservice;
using AdministrationResourceSynchronizationSubservice = DomainServices.Services.Administration.Resources.ResourceSynchronizationSubservice;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;
using DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.EventsGenerators;
using DomainServices.Interfaces.Synchronization.Internal.EventsProviders;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.Creators;
using DomainServices.Interfaces.Synchronization.RefreshJobbers;
using DomainServices.Services.DocumentArchive;
using DomainServices.Services.HostedService;
using DomainServices.Services.MissionServices;
using DomainServices.Services.MissionServices.Messages;
using DomainServices.Services.MissionServices.Organogram;
using DomainServices.Services.Resources;
using DomainServices.Services.Security.Internal;
using DomainServices.Services.Synchronization;
using DomainServices.Services.Synchronization.Creators;
using DomainServices.Services.Synchronization.Internal;
using DomainServices.Services.Synchronization.Internal.EventConsumerStrategy;
using DomainServices.Services.Synchronization.Internal.Events;
using DomainServices.Services.Synchronization.Internal.EventsGenerators;
using DomainServices.Services.Synchronization.Internal.EventsProviders;
using DomainServices.Services.Synchronization.Internal.SynchronizationClientConnectivityCheckerStrategies;
using DomainServices.Services.Synchronization.Administration;
using DomainServices.Services.Messages.Synchronization.Messages;
using DomainServices.Services.Messages.Synchronization.Messages.Creators;
using DomainServices.Services.Missions;
using DomainServices.Services.Synchronization.Handlers;
using DomainServices.Services.Synchronization.Internal.Management;
using DomainServices.Services.Synchronization.RefreshJobs;
using Microsoft.Extensions.DependencyInjection;
using Services.HostedServices;
using Services.Synchronization.Administration;
using Services.Synchronization.Creators;
using Services.Synchronization.Handlers;
using VictimSynchronizationSubservice = DomainServices.Interfaces.Mission.Organogram.VictimSynchronizationSubservice;

namespace DomainServices.ServicesConfiguration;

public static partial class ServiceConfiguration
{
    /// <summary>
    /// Private, so only code inside the partial ServiceConfiguration class can call it, and it
    /// returns nothing, so it cannot be chained. Calling it twice would add every plain
    /// registration twice. Each creator would then appear twice when resolved as an IEnumerable,
    /// while a single-instance request would still get the last one added. Hosted services would
    /// not be doubled, because AddHostedService uses TryAddEnumerable and skips an implementation
    /// type that is already present.
    /// </summary>
    private static void AddSynchronizationServices(this IServiceCollection services)
    {
        // Client and master consumer strategies sit side by side under separate interfaces, so
        // both can be resolved in every scope. Which one runs depends on the code that asks for
        // it, not on anything chosen here.
        services.AddScoped<ISynchronizationClientEventConsumerStrategy, SynchronizationClientEventConsumerStrategy>();
        services.AddScoped<ISynchronizationMasterEventConsumerStrategy, SynchronizationMasterEventConsumerStrategy>();

        // These managers are scoped: each HTTP request or manually created scope gets fresh
        // instances. Anything they must keep across scopes has to live in a store they depend on,
        // not in their own fields.
        services.AddScoped<ISynchronizationQueueManager, SynchronizationQueueManager>();
        services.AddScoped<ISynchronizationMasterClientsManager, SynchronizationMasterClientsManager>();
        services.AddScoped<ISynchronizationMasterMissionsManager, SynchronizationMasterMissionsManager>();

        // The state managers are split by role (client mission, master, client, master event
        // generation). Each is scoped, so two services resolved in the same scope share one
        // instance of a given manager, while another scope sees a different instance.
        services.AddScoped<ISynchronizationClientMissionStateManager, SynchronizationClientMissionStateManager>();
        services.AddScoped<ISynchronizationMasterStateManager, SynchronizationMasterStateManager>();
        services.AddScoped<ISynchronizationClientStateManager, SynchronizationClientStateManager>();
        services.AddScoped<ISynchronizationMasterEventGenerationStateManager, SynchronizationMasterEventGenerationStateManager>();

        // Scoped, so the internal client it provides is resolved again for each new scope rather
        // than held for the process lifetime.
        services.AddScoped<ISynchronizationInternalClientProvider, SynchronizationInternalClientProvider>();

        // Master and client event providers are registered under distinct interfaces. A class that
        // needs both must inject both; neither interface resolves the other's implementation.
        services.AddScoped<ISynchronizationMasterEventsProvider, SynchronizationMasterEventsProvider>();
        services.AddScoped<ISynchronizationClientEventsProvider, SynchronizationClientEventsProvider>();

        // One emitter service per scope. Services in the same scope that inject it share that
        // instance.
        services.AddScoped<ISynchronizationEventEmitterService, SynchronizationEventEmitterService>();

        // Registered once here, so a request for this interface always gets
        // SynchronizationMissionManagementService, unless a later registration of the same
        // interface is added.
        services.AddScoped<ISynchronizationMissionManagementService, SynchronizationMissionManagementService>();

        // Master-side service, message consumer and subservices. All are scoped, so one scope
        // holds a consistent set that can inject one another without creating extra instances.
        services.AddScoped<ISynchronizationMasterService, SynchronizationMasterService>();
        services.AddScoped<ISynchronizationMasterMessageConsumer, SynchronizationMasterMessageConsumer>();
        services.AddScoped<ISynchronizationMasterEventsSubservice, SynchronizationMasterEventsSubservice>();
        services.AddScoped<ISynchronizationMasterMissionsSubservice, SynchronizationMasterMissionsSubservice>();
        services.AddScoped<ISynchronizationMasterClientsSubservice, SynchronizationMasterClientsSubservice>();
        services.AddScoped<ISynchronizationMasterGlobalSubservice, SynchronizationMasterGlobalSubservice>();
        // Connection state, connectivity and connection subservices are three separate
        // registrations, so each interface must be injected on its own where it is needed.
        services.AddScoped<ISynchronizationMasterConnectionStateService, SynchronizationMasterConnectionStateService>();
        services.AddScoped<ISynchronizationMasterConnectivitySubservice, SynchronizationMasterConnectivitySubservice>();
        services.AddScoped<ISynchronizationMasterConnectionSubservice, SynchronizationMasterConnectionSubservice>();
        // The publisher service is scoped, while the publishing hosted service registered further
        // down is a singleton. That hosted service can reach this publisher only through a scope
        // it creates itself, not through constructor injection.
        services.AddScoped<IEventPublisherService, EventPublisherService>();
        // A singleton among scoped neighbours: one batch size manager is shared by every scope and
        // hosted service for the life of the provider, so any value it keeps persists between
        // scopes. Its constructor must not take any scoped service from this method. With scope
        // validation enabled, the provider throws when it builds this instance. Without
        // validation, the scoped dependency would be captured and kept for the whole process
        // lifetime.
        services.AddSingleton<IEventBatchSizeManager, EventBatchSizeManager>();

        // Scoped like its neighbours. Code holding the distributed manager or the clients refresh
        // service gets a new instance in every new scope.
        services.AddScoped<IDistributedSynchronizationManager, DistributedSynchronizationManager>();
        services.AddScoped<IClientsRefreshService, ClientsRefreshService>();

        // The document archive generation and emit services are scoped, while the two document
        // archive hosted services registered at the end are singletons. Those hosted services must
        // use their own scopes to reach these.
        services.AddScoped<ISynchronizationDocumentArchiveEventGenerationService, SynchronizationDocumentArchiveEventGenerationService>();
        services.AddScoped<ISynchronizationMasterDocumentArchiveEventEmitService, SynchronizationMasterDocumentArchiveEventEmitService>();

        // Global and mission event generators are registered apart and resolve independently. Each
        // has one implementation, so a single-instance request is unambiguous.
        services.AddScoped<ISynchronizationMasterGlobalEventsGenerator, SynchronizationMasterGlobalEventsGenerator>();
        services.AddScoped<ISynchronizationMasterMissionEventsGenerator, SynchronizationMasterMissionEventsGenerator>();

        // Client-side service and subservices, all scoped. Within one scope every consumer of a
        // given client interface shares one instance.
        services.AddScoped<ISynchronizationClientService, SynchronizationClientService>();
        services.AddScoped<ISynchronizationClientConnectionStateService, SynchronizationClientConnectionStateService>();
        services.AddScoped<ISynchronizationClientSynchronizationModeSubservice, SynchronizationClientSynchronizationModeSubservice>();
        services.AddScoped<ISynchronizationClientDataSendingSubservice, SynchronizationClientDataSendingSubservice>();
        services.AddScoped<ISynchronizationClientMessageConsumer, SynchronizationClientMessageConsumer>();
        services.AddScoped<ISynchronizationClientNotifierSubservice, SynchronizationClientNotifierSubservice>();
        // The notifier job is registered under its own interface as a scoped service. The notifier
        // client agent registered among the hosted services below is a separate singleton type.
        services.AddScoped<ISynchronizationClientNotifierJob, SynchronizationClientNotifierJob>();
        services.AddScoped<ISynchronizationClientEventsSubservice, SynchronizationClientEventsSubservice>();
        // This interface carries no Client or Master prefix, yet it is mapped to the client
        // connectivity implementation. Code that asks for ISynchronizationConnectivitySubservice
        // therefore gets client behaviour, while the master variant comes only from
        // ISynchronizationMasterConnectivitySubservice.
        services.AddScoped<ISynchronizationConnectivitySubservice, SynchronizationClientConnectivitySubservice>();

        services.AddScoped<ISynchronizationClientManagementService, SynchronizationClientManagementService>();

        // Both result histories are singletons, so records added from any scope or hosted service
        // go into the same instance and stay for the process lifetime. Scoped consumers read the
        // shared history, not a per-request copy.
        services.AddSingleton<IOfflineSynchronizationClientConnectivityCheckerStrategyResultHistory, OfflineSynchronizationClientConnectivityCheckerStrategyResultHistory>();
        services.AddSingleton<ISynchronizationPingResultHistory, SynchronizationPingResultHistory>();
        // The strategy service and facade are scoped. A singleton that needs either must create a
        // scope first.
        services.AddScoped<ISynchronizationStrategyService, SynchronizationStrategyService>();
        services.AddScoped<ISynchronizationFacade, SynchronizationFacade>();

        // The settings provider is bound to ConfigSynchronizationSettingsProvider here. To change
        // where settings come from, change this one registration; the scoped settings service
        // keeps depending only on the interface.
        services.AddScoped<ISynchronizationSettingsService, SynchronizationSettingsService>();
        services.AddScoped<ISynchronizationSettingsProvider, ConfigSynchronizationSettingsProvider>();

        // The events and session subservices are each registered once, so a single-instance
        // request always returns these implementations.
        services.AddScoped<ISynchronizationEventsSubservice, SynchronizationEventsSubservice>();
        services.AddScoped<ISynchronizationSessionSubservice, SynchronizationSessionSubservice>();

        // The two matchers are scoped and independent. Each maps its own kind of input and is
        // resolved separately.
        services.AddScoped<ISynchronizationEventHandlerMatcher, SynchronizationEventHandlerMatcher>();
        services.AddScoped<IDocumentArchiveOperationsMatcher, DocumentArchiveOperationsMatcher>();

        // One router per scope. Handlers resolved in the same scope share it.
        services.AddScoped<ISynchronizationEventRouterService, SynchronizationEventRouterService>();

        // The sharing cache is a singleton, so its contents are visible to every scope and survive
        // between requests until the process ends. Anything it holds must tolerate access from
        // several scopes at once, because scoped services on different requests share this
        // instance.
        services.AddSingleton<ISynchronizationMissionSharingCache, SynchronizationMissionSharingCache>();

        // The claims provider is a singleton, so the same instance serves every scope. The same
        // captive-dependency rule applies: it must not take scoped services in its constructor.
        services.AddSingleton<ISynchronizationSiteClaimsProvider, SynchronizationSiteClaimsProvider>();

        // The Rabbit provider is a singleton, so one instance, and whatever connection state it
        // holds, is reused by all scopes.
        services.AddSingleton<ISynchronizationRabbitProvider, SynchronizationRabbitProvider>();
        // Both transport providers are registered as their concrete types, with no interface.
        // Consumers must inject AMQPTransportProvider or STOMPTransportProvider directly by class,
        // and each type gets exactly one shared instance. The AMQP name is the alias from the
        // using directives, so it resolves to the class in the Synchronization.Internal namespace.
        services.AddSingleton<AMQPTransportProvider, AMQPTransportProvider>();
        services.AddSingleton<STOMPTransportProvider, STOMPTransportProvider>();

        // The storage provider and the master and client event stores are scoped, so each scope
        // works with its own storage objects.
        services.AddScoped<IEventStorageProvider, EventStorageProvider>();
        services.AddScoped<IMasterEventStorage, MasterEventStorage>();
        services.AddScoped<IClientEventStorage, ClientEventStorage>();
        // The internal queue storage is a singleton, unlike the scoped stores above. Events placed
        // in it from one scope can be read from any other scope or hosted service in the same
        // process, which is what lets a background publisher see items queued during a request.
        services.AddSingleton<IEventInternalQueueStorage, InMemoryEventInternalQueueStorage>();
        // The consumer is scoped; a new scope builds a new consumer together with its scoped
        // dependencies.
        services.AddScoped<IEventConsumer, EventConsumer>();

        // The resolver and emitter are scoped, so services in one scope share them, and separate
        // scopes do not.
        services.AddScoped<IEventResolver, EventResolver>();
        services.AddScoped<IEventEmitter, EventEmitter>();

        // Scoped, and registered after the document archive matcher. Neither depends on the order
        // of registration, because the container resolves dependencies lazily.
        services.AddScoped<IDocumentArchiveOperationsService, DocumentArchiveOperationsService>();

        // The handler scope provider is itself scoped. The scope it yields is tied to the scope it
        // was resolved from.
        services.AddScoped<ISynchronizationHandlerScopeProvider, SynchronizationHandlerScopeProvider>();

        // The mode provider is scoped. Each scope asks for the synchronization mode afresh instead
        // of sharing one cached instance.
        services.AddScoped<ISynchronizationModeProviderService, SynchronizationModeProviderService>();

        #region RefreshJobbers

        // The interface and class names differ (MissionEventSynchronizationRefreshJob versus
        // MissionEventSynchronizationMapRefreshJob). A request for
        // IMissionEventSynchronizationRefreshJob returns the map refresh job, and it is the only
        // registration for that interface here.
        services.AddScoped<IMissionEventSynchronizationRefreshJob, MissionEventSynchronizationMapRefreshJob>();

        #endregion

        #region GlobalEventCreators

        // Every line of this block adds another implementation of
        // ISynchronizationGlobalEventCreator. Injecting
        // IEnumerable<ISynchronizationGlobalEventCreator> yields all of them in this exact order,
        // starting with the radio channel creator. Injecting a single
        // ISynchronizationGlobalEventCreator returns only the last one added, which in this method
        // is BraneMexLiveApiUserSynchronizationEventCreator. Moving, removing or duplicating a
        // line changes the enumeration order that consumers see.
        services.AddScoped<ISynchronizationGlobalEventCreator, RadioChannelSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, AlarmKeywordSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, CheckListSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, PersonnelSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, CommunicationDeviceSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, ResourceSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, SpecialEquipmentSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, DistrictSynchronizationEventCreator>();
        // Registered here for the enumerable and again under
        // IAbbreviationDescriptionSynchronizationEventCreator further down. Each is a separate
        // descriptor, so one scope holds two distinct instances of this class, and state set on
        // one is not seen through the other.
        services.AddScoped<ISynchronizationGlobalEventCreator, AbbreviationDescriptionSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, OrganogramAbbreviationSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, MissionPrioritySynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, AlarmDetailSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, ExtendedPropertySynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, PredefinedMessageSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, MessageTypeSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, MessageSubTypeSynchronizationEventCreator>();
        // ResourceTypeSynchronizationEventCreator is also added under
        // IResourceTypeSynchronizationEventCreator below. The enumerable member and the directly
        // injected creator are different objects in the same scope.
        services.AddScoped<ISynchronizationGlobalEventCreator, ResourceTypeSynchronizationEventCreator>();
        // ResourceViewSynchronizationEventCreator is likewise registered twice, here and under
        // IResourceViewSynchronizationEventCreator. The two registrations give separate instances.
        services.AddScoped<ISynchronizationGlobalEventCreator, ResourceViewSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, ResourceGroupNameHintSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, ResourceGroupTemplateSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, VictimTriageLocationSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, VictimDiagnoseHintSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, VictimObservationHintSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, MessageReceiverGroupSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, MapPredefinedLayerGroupSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, MapPredefinedLayerSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, DepartmentStationSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, RoleSynchronizationEventCreator>();
        // The landmark object and general document archive creators are registered only under
        // their own interfaces, between two global creators. They are not part of
        // IEnumerable<ISynchronizationGlobalEventCreator>, and only code that injects these
        // interfaces receives them.
        services.AddScoped<ILandmarkObjectSyncronizationEventCreator, LandmarkObjectSyncronizationEventCreator>();
        services.AddScoped<IGeneralDocumentArchiveSyncronizationEventCreator, GeneralDocumentArchiveSyncronizationEventCreator>();
        // ReportSynchronizationEventCreator resolves through the using alias, so it is the class
        // in the Services.Synchronization.Creators namespace. It is registered again under
        // IReportSynchronizationEventCreator further down.
        services.AddScoped<ISynchronizationGlobalEventCreator, ReportSynchronizationEventCreator>();
        // The symbol creator joins the global enumerable here and is also registered under
        // ISymbolSynchronizationEventCreator in the next block, giving two instances per scope.
        services.AddScoped<ISynchronizationGlobalEventCreator, SymbolSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, UserSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, LandmarkObjectDocumentTypeSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, LandmarkObjectPredefinedTaskSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, LandmarkObjectTypeSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, LandmarkObjectCategorySynchronizationEventCreator>();
        // The last entry of this region. The enumerable continues with the four creators added at
        // the top of the next region, because that region keeps registering the same interface.
        services.AddScoped<ISynchronizationGlobalEventCreator, ActiveDirectoryDatabaseSettingsSynchronizationEventCreator>();
        #endregion

        #region globalSyncEventCreators
        // The region name changes, but these four lines still add
        // ISynchronizationGlobalEventCreator, bringing the registrations of that interface in this
        // method to 40: 28 before the landmark object pair, 8 after it, and these 4. The
        // BraneMexLiveApiUser creator is the last of them, so it is what a single-instance request
        // for the interface returns.
        services.AddScoped<ISynchronizationGlobalEventCreator, VideoStreamUrlSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, ResourceTelemetryDataSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, VictimTelemetryDataSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationGlobalEventCreator, BraneMexLiveApiUserSynchronizationEventCreator>();
        // From here on, the same creator classes are registered under their own specific
        // interfaces. Code that injects, for example, ISymbolSynchronizationEventCreator gets a
        // typed instance without filtering the global enumerable, but a different object from the
        // one in that enumerable.
        services.AddScoped<ISymbolSynchronizationEventCreator, SymbolSynchronizationEventCreator>();

        // The only registration of the resource view subservice in this method; it sits among the
        // creator registrations, not in the Administration region.
        services.AddScoped<IResourceViewSynchronizationSubservice, ResourceViewSynchronizationSubservice>();
        services.AddScoped<IResourceTypeSynchronizationEventCreator, ResourceTypeSynchronizationEventCreator>();
        services.AddScoped<IResourceViewSynchronizationEventCreator, ResourceViewSynchronizationEventCreator>();
        // Each specific creator interface in this run has exactly one implementation, so a
        // single-instance request is unambiguous. Each class is also in the global enumerable, so
        // a scope that uses both routes builds two instances.
        services.AddScoped<IAbbreviationDescriptionSynchronizationEventCreator, AbbreviationDescriptionSynchronizationEventCreator>();
        services.AddScoped<IRadioChannelSynchronizationEventCreator, RadioChannelSynchronizationEventCreator>();
        services.AddScoped<IOrganogramAbbreviationSynchronizationEventCreator, OrganogramAbbreviationSynchronizationEventCreator>();
        services.AddScoped<IAlarmDetailSynchronizationEventCreator, AlarmDetailSynchronizationEventCreator>();
        services.AddScoped<IVictimTriageLocationSynchronizationEventCreator, VictimTriageLocationSynchronizationEventCreator>();
        services.AddScoped<IAlarmKeywordSynchronizationEventCreator, AlarmKeywordSynchronizationEventCreator>();
        services.AddScoped<ICheckListSynchronizationEventCreator, CheckListSynchronizationEventCreator>();
        services.AddScoped<IMessageTypeSynchronizationEventCreator, MessageTypeSynchronizationEventCreator>();
        services.AddScoped<IPredefinedMessageSynchronizationEventCreator, PredefinedMessageSynchronizationEventCreator>();
        services.AddScoped<IRoleSynchronizationEventCreator, RoleSynchronizationEventCreator>();
        services.AddScoped<IReportSynchronizationEventCreator, ReportSynchronizationEventCreator>();
        // The video stream and telemetry creators appear twice as well: once in the global
        // enumerable just above, and once here under their typed interfaces.
        services.AddScoped<IVideoStreamUrlSynchronizationEventCreator, VideoStreamUrlSynchronizationEventCreator>();
        services.AddScoped<IResourceTelemetryDataSynchronizationEventCreator, ResourceTelemetryDataSynchronizationEventCreator>();
        services.AddScoped<IVictimTelemetryDataSynchronizationEventCreator, VictimTelemetryDataSynchronizationEventCreator>();
        #endregion

        #region MissionSyncEventCreators

        // Mission creators use a separate interface from the global ones.
        // IEnumerable<ISynchronizationMissionEventCreator> yields these 13 in this order, starting
        // with MissionSynchronizationEventCreator, and a single-instance request returns
        // MissionSpecialEquipmentSynchronizationEventCreator as the last one added here.
        services.AddScoped<ISynchronizationMissionEventCreator, MissionSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionOrganogramSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionEnforcementSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionMapsSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionResourceSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionMessagesSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionSimulationEntitiesSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionDamageSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionCrmShiftScheduleSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionCheckListSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionShareConfigurationSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionVictimsSynchronizationEventCreator>();
        services.AddScoped<ISynchronizationMissionEventCreator, MissionSpecialEquipmentSynchronizationEventCreator>();

        // Symbol definition synchronization registrations are delegated to this helper, which
        // receives the same collection. Because it runs after the creator lists, any registration
        // it adds for an interface already used here would become the single-instance result for
        // that interface and would be appended to the end of its enumerable.
        SymbolDefinitionSyncServiceConfiguration.ConfigureSyncSymbolDefinitionService(services);
        
        #endregion

        #region MissionSubservices

        // The mission synchronization and access subservices are separate interfaces, each with
        // one scoped implementation.
        services.AddScoped<IMissionSynchronizationSubservice, MissionSynchronizationSubservice>();
        services.AddScoped<IMissionSynchronizationAccessSubservice, MissionSynchronizationAccessSubservice>();

        #endregion


        #region Organogram

        // OrganogramSynchronizationSubservice is the alias pointing into the
        // MissionServices.Organogram namespace, not the Synchronization.Administration one used by
        // most subservices here.
        services.AddScoped<IOrganogramSynchronizationSubservice, OrganogramSynchronizationSubservice>();

        #endregion

        #region Crm

        // Both CRM interfaces come through aliases into the Interfaces.Mission namespace, while
        // the implementations resolve through the namespace imports. One is named a service and
        // the other a subservice, but both are plain scoped registrations.
        services.AddScoped<ICrmShiftScheduleSynchronizationService, CrmShiftScheduleSynchronizationService>();
        services.AddScoped<ICrmTimelineEventSynchronizationSubservice, CrmTimelineEventSynchronizationSubservice>();
        #endregion

        #region Messages

        // The message subservice and its context provider are scoped together, so a subservice and
        // the context it injects come from the same scope.
        services.AddScoped<IMessageSynchronizationSubservice, MessageSynchronizationSubservice>();
        services.AddScoped<IMessageSynchronizationContextProvider, MessageSynchronizationContextProvider>();

        #region Messages mission events

        // Each message contract creator has its own interface and one implementation, and none
        // shares an interface with another. They are therefore injected individually, never as an
        // enumerable.
        services.AddScoped<IAddExternalMessageContractCreator, AddExternalMessageContractCreator>();
        services.AddScoped<IFavouriteMessageFlagUpdateContractCreator, FavouriteMessageFlagUpdateContractCreator>();
        services.AddScoped<IMessageLocationUpdateContractCreator, MessageLocationUpdateContractCreator>();
        services.AddScoped<IMessageViewedContractCreator, MessageViewedContractCreator>();
        services.AddScoped<INewsMessageFlagUpdateContractCreator, NewsMessageFlagUpdateContractCreator>();
        services.AddScoped<IPressReleaseMessageFlagUpdateContractCreator, PressReleaseMessageFlagUpdateContractCreator>();
        services.AddScoped<ISituationReportMessageFlagUpdateContractCreator, SituationReportMessageFlagUpdateContractCreator>();

        #endregion

        #endregion

        #region Resources

        // This binds IResourceSynchronizationSubservice to the class named
        // ResourceSynchronizationSubservice reached through the namespace imports. The
        // Administration region registers the different interface
        // IResourcesSynchronizationSubservice to the same-named class from
        // Administration.Resources, through the AdministrationResourceSynchronizationSubservice
        // alias. The two names must stay apart when either registration is edited.
        services.AddScoped<IResourceSynchronizationSubservice, ResourceSynchronizationSubservice>();

        #endregion

        #region Administration

        //radiochannel
        services.AddScoped<IRadioChannelSynchronizationSubservice, RadioChannelSynchronizationSubservice>();
        //alarmkeyword
        services.AddScoped<IAlarmKeywordSynchronizationSubservice, AlarmKeywordSynchronizationSubservice>();
        //checklist
        services.AddScoped<ICheckListSynchronizationSubservice, CheckListSynchronizationSubservice>();
        //personnel
        services.AddScoped<IPersonnelSynchronizationSubservice, PersonnelSynchronizationSubservice>();
        //communicationdevice
        services.AddScoped<ICommunicationDeviceSynchronizationSubservice, CommunicationDeviceSynchronizationSubservice>();
        //resource
        services.AddScoped<IResourcesSynchronizationSubservice, AdministrationResourceSynchronizationSubservice>();
        //specialequipment
        services.AddScoped<ISpecialEquipmentSynchronizationSubservice, SpecialEquipmentSynchronizationSubservice>();
        //DistrictSynchronizationSubservice
        services.AddScoped<IDistrictSynchronizationSubservice, DistrictSynchronizationSubservice>();
        //Cities
        services.AddScoped<ICitiesSynchronizationSubservice, CitiesSynchronizationSubservice>();
        //Address
        services.AddScoped<IAddressSynchronizationSubservice, AddressSynchronizationSubservice>();
        //Counties
        services.AddScoped<ICountiesSynchronizationSubservice, CountiesSynchronizationSubservice>();
        //abbreviationdescription
        services.AddScoped<IAbbreviationDescriptionSynchronizationSubservice, AbbreviationDescriptionSynchronizationSubservice>();
        //organogramabbreviation
        services.AddScoped<IOrganogramAbbreviationSynchronizationSubservice, OrganogramAbbreviationSynchronizationSubservice>();
        //mission priority
        services.AddScoped<IMissionPrioritySynchronizationSubservice, MissionPrioritySynchronizationSubservice>();
        //alarm detail
        services.AddScoped<IAlarmDetailSynchronizationSubservice, AlarmDetailSynchronizationSubservice>();
        //predefinedmessage
        services.AddScoped<IPredefinedMessageSynchronizationSubservice, PredefinedMessageSynchronizationSubservice>();
        //message type
        services.AddScoped<IMessageTypeSynchronizationSubservice, MessageTypeSynchronizationSubservice>();
        //message subtype
        services.AddScoped<IMessageSubTypeSynchronizationSubservice, MessageSubTypeSynchronizationSubservice>();
        //resource type
        services.AddScoped<IResourceTypeSynchronizationSubservice, ResourceTypeSynchronizationSubservice>();
        //ResourceGroupNameHint
        services.AddScoped<IResourceGroupNameHintSynchronizationSubservice, ResourceGroupNameHintSynchronizationSubservice>();
        //ResourceGroupTemplate
        services.AddScoped<IResourceGroupTemplateSynchronizationSubservice, ResourceGroupTemplateSynchronizationSubservice>();
        //victim triage location
        services.AddScoped<IVictimTriageLocationSynchronizationSubservice, VictimTriageLocationSynchronizationSubservice>();
        //victim diagnose hint
        services.AddScoped<IVictimDiagnoseHintSynchronizationSubservice, VictimDiagnoseHintSynchronizationSubservice>();
        //victim observation hint
        services.AddScoped<IVictimObservationHintSynchronizationSubservice, VictimObservationHintSynchronizationSubservice>();
        //MessageReceiverGroupSubservice
        services.AddScoped<IMessageReceiverGroupSynchronizationSubservice, MessageReceiverGroupSynchronizationSubservice>();
        //map predefined layer group
        services.AddScoped<IMapPredefinedLayerGroupSynchronizationSubservice, MapPredefinedLayerGroupSynchronizationSubservice>();
        //map predefined layer 
        services.AddScoped<IMapPredefinedLayerSynchronizationSubservice, MapPredefinedLayerSynchronizationSubservice>();
        //DepartmentStationSubservice
        services.AddScoped<IDepartmentStationSynchronizationSubservice, DepartmentStationSynchronizationSubservice>();
        //Role
        services.AddScoped<IRoleSynchronizationSubservice, RoleSynchronizationSubservice>();
        // Symbol
        services.AddScoped<ISymbolSynchronizationSubservice, SymbolSynchronizationSubservice>();

        //Victim
        services.AddScoped<IVictimSynchronizationSubservice, VictimSynchronizationSubservice>();

        //ReportSubservice
        services.AddScoped<IReportSynchronizationSubservice, ReportSynchronizationSubservice>();

        //Landmark object - object type
        services.AddScoped<ILandmarkObjectTypeSynchronizationSubservice, LandmarkObjectTypeSynchronizationSubservice>();

        //Object Category
        services.AddScoped<IObjectCategorySynchronizationSubservice, ObjectCategorySynchronizationSubservice>();

        //VideoStreamUrl
        services.AddScoped<IVideoStreamUrlSynchronizationSubservice, VideoStreamUrlSynchronizationSubservice>();

        //LiveApiUser
        services.AddScoped<IBraneMexLiveApiUserSynchronizationSubservice, BraneMexLiveApiUserSynchronizationSubservice>();

        //resourceTelemetryData
        services.AddScoped<IResourceTelemetryDataSynchronizationSubservice, ResourceTelemetryDataSynchronizationSubservice>();

        //victimTelemetryData
        services.AddScoped<IVictimTelemetryDataSynchronizationSubservice, VictimTelemetryDataSynchronizationSubservice>();
        #endregion

        #region Hosted Services

        // Hosted services are registered as singletons. The host starts them one after another in
        // this order by default and stops them in reverse order. Any scoped service from this
        // method that they need has to come from a scope they create, not from their constructors.
        services.AddHostedService<SynchronizationMasterDocumentArchiveEventEmitHostedService>();
        services.AddHostedService<SynchronizationDocumentArchiveEventGenerationHostedService>();
        // The event publisher and in-memory queue publishing services both run for the life of the
        // host. Through the singleton queue storage registered above, they can reach events queued
        // from request scopes.
        services.AddHostedService<EventPublisherHostedService>();
        services.AddHostedService<InMemoryQueuePublishingHostedService>();
        // The clients refresh hosted service is a singleton, while IClientsRefreshService is
        // scoped, so the two are not one object.
        services.AddHostedService<ClientsRefreshBaseSynchronizationHostedService>();

        // The general synchronization and offline hosted services start after the publishing
        // services above, because start order follows registration order.
        services.AddHostedService<SynchronizationHostedService>();
        services.AddHostedService<OfflineHostedService>();
        // The notifier client agent is a hosted service. It is separate from the scoped
        // ISynchronizationClientNotifierJob registration, though both carry the notifier name.
        services.AddHostedService<SynchronizationClientNotifierClientAgent>();
        // The user session, status, CRM reminder and mission archive hosted services are
        // registered last. Under default host settings they start after every synchronization
        // service above and are stopped first.
        services.AddHostedService<UserSessionHostedService>();
        services.AddHostedService<BranemexStatusHostedService>();
        services.AddHostedService<CRMTaskReminderNotificationHostedService>();
        services.AddHostedService<MissionArchiveHostedService>();

        #endregion
    }
}
