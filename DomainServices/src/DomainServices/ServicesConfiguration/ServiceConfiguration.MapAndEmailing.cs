/*
 * Registers the map and emailing services with the dependency injection container through two
 * private extension methods on IServiceCollection. AddMap wires access and permission services,
 * storage factories, the concrete in-memory and database storages with one event handler per map
 * event kind, state facades, streaming strategies, synchronization and settings services, then
 * adds the query reports. AddEmailing wires outgoing mail over SMTP and Exchange, incoming mail
 * over Exchange and two MailKit-based receivers, and shared message helpers. Most registrations
 * are scoped, so consumers in one scope share one instance. Several interfaces have more than one
 * implementation, and the order of those registrations sets both the enumeration order and which
 * implementation a single-instance injection receives.
 */
using Common.Reports.Extensions.DependencyInjection;
using DocumentArchive.Abstractions;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.Internal.EventAdding;
using DomainServices.Interfaces.Maps.Internal.StreamingMode;
using DomainServices.Interfaces.Maps.State;
using DomainServices.Interfaces.Maps.State.Storage;
using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.Maps;
using DomainServices.Interfaces.Maps.State.Transitions;
using DomainServices.Services.Maps;
using DomainServices.Services.Maps.Access;
using DomainServices.Services.Maps.Internal;
using DomainServices.Services.Maps.Internal.EventAdding;
using DomainServices.Services.Maps.Internal.StreamingMode;
using DomainServices.Services.Maps.State;
using DomainServices.Services.Maps.State.Storage;
using DomainServices.Services.Maps.State.Storage.Factories;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers;
using DomainServices.Services.Maps.State.Storage.InMemory.MapEventBuffers;
using DomainServices.Services.Maps.State.Storage.Persistence.Maps;
using DomainServices.Services.Maps.State.Storage.Persistence.Maps.EventHandlers;
using DomainServices.Services.Maps.State.Storage.Persistence.MapEvents;
using DomainServices.Services.Maps.State.Storage.Persistence.MapEventBuffers;
using DomainServices.Services.Maps.State.Transitions;
using DomainServices.Services;
using DomainServices.Services.Emailing;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Services.Mail.Exchange;

// ReSharper disable once CheckNamespace
namespace DomainServices.ServicesConfiguration
{
    public static partial class ServiceConfiguration
    {
        /// <summary>
        /// Being private and static, this can only be called from inside the partial
        /// ServiceConfiguration class. It only describes services, and nothing is built until a
        /// provider resolves them. The grouping below therefore has no runtime order of its own,
        /// except among registrations that share an interface.
        /// </summary>
        private static void AddMap(this IServiceCollection services)
        {
            //Access
            services.AddScoped<IUserMapPermissionsService, UserMapPermissionsService>();
            // Access services are scoped, so all consumers in one DI scope see the same
            // permission, request and limit service instances.
            services.AddScoped<IMapOvertakingRequestService, MapOvertakingRequestService>();
            services.AddScoped<ICulOvertakingRequestService, CulOvertakingRequestService>();
            services.AddScoped<IMapStreamingRequestService, MapStreamingRequestService>();
            services.AddScoped<IMapWriteAccessManager, MapWriteAccessManager>();
            services.AddScoped<IMapStreamAccessManager, MapStreamAccessManager>();
            services.AddScoped<IOpenMapLimitService, OpenMapLimitService>();
            
            //State Storage Providers
            services.AddScoped<IMapInMemoryStorageFactory, MapInMemoryStorageFactory>();
            // The storage factories are scoped, while the storages registered further down are
            // transient by concrete type. A factory instance lives for the scope, and each
            // resolution of a storage class yields a new object.
            services.AddScoped<IMapPersistentStorageFactory, MapPersistentStorageFactory>();
            services.AddScoped<IMapEventBufferPersistentStorageFactory, MapEventBufferPersistentStorageFactory>();
            services.AddScoped<IMapEventBufferInMemoryStorageFactory, MapEventBufferInMemoryStorageFactory>();
            services.AddScoped<IMapEventPersistentStorageFactory, MapEventPersistentStorageFactory>();
            
            //Storage Event Handler Factories
            services.AddScoped<IMapEventNotificationFactory, MapEventNotificationFactory>();
            
            //Transitions
            services.AddScoped<IMapEventTransitionSubserviceFactory, MapEventTransitionSubserviceFactory>();
            // Four implementations share IMapEventTransitionSubservice. A consumer taking
            // IEnumerable<IMapEventTransitionSubservice> receives all four in this order. A
            // consumer taking a single instance gets the last one,
            // MapLinkedMapEventTransitionSubservice.
            services.AddScoped<IMapEventTransitionSubservice, MapEventTransitionSubservice>();
            services.AddScoped<IMapEventTransitionSubservice, MapElementEventTransitionSubservice>();
            services.AddScoped<IMapEventTransitionSubservice, MapLayerEventTransitionSubservice>();
            services.AddScoped<IMapEventTransitionSubservice, MapLinkedMapEventTransitionSubservice>();
            
            //LMMS
            services.AddTransient<LocalMapInMemoryStorage>();
            // LocalMapInMemoryStorage above is registered only by its concrete type, so it cannot
            // be resolved through an interface and every resolution is a fresh instance. Its
            // handler factory and handlers are scoped instead.
            services.AddScoped<ILmimsEventHandlerFactory, LmimsEventHandlerFactory>();
                //LMMS Event Handlers
                services.AddScoped<ILmimsEventHandler, LmimsMapElementAddEventHandler>();
                // Twelve handlers are registered under ILmimsEventHandler, grouped as element (4),
                // layer (3), map viewport and weather (2) and linked map (3) events. As a
                // collection they enumerate in this order, and a single-instance injection yields
                // LmimsMapLinkedMapUpdateEventHandler.
                services.AddScoped<ILmimsEventHandler, LmimsMapElementMoveEventHandler>();
                services.AddScoped<ILmimsEventHandler, LmimsMapElementRemoveEventHandler>();
                services.AddScoped<ILmimsEventHandler, LmimsMapElementUpdateEventHandler>();

                services.AddScoped<ILmimsEventHandler, LmimsMapLayerAddEventHandler>();
                services.AddScoped<ILmimsEventHandler, LmimsMapLayerRemoveEventHandler>();
                services.AddScoped<ILmimsEventHandler, LmimsMapLayerUpdateEventHandler>();

                services.AddScoped<ILmimsEventHandler, LmimsMapUpdateViewportParametersEventHandler>();
                services.AddScoped<ILmimsEventHandler, LmimsMapUpdateWeatherInfoEventHandler>();

                services.AddScoped<ILmimsEventHandler, LmimsMapLinkedMapAddEventHandler>();
                services.AddScoped<ILmimsEventHandler, LmimsMapLinkedMapRemoveEventHandler>();
                services.AddScoped<ILmimsEventHandler, LmimsMapLinkedMapUpdateEventHandler>();
            
            //MEMS
            services.AddTransient<LocalMapEventBufferInMemoryStorage>();
            
            //DMPS
            services.AddTransient<DatabaseMapPersistentStorage>();
            // This mirrors the in-memory setup: DatabaseMapPersistentStorage is transient by
            // concrete type, and its factory and handlers are scoped. The twelve IDmpsEventHandler
            // registrations below follow the same event kinds and order as the ILmimsEventHandler
            // list, so the two lists line up kind by kind.
            services.AddScoped<IDmpsEventHandlerFactory, DmpsEventHandlerFactory>();
                //DMPS Event Handlers
                services.AddScoped<IDmpsEventHandler, DmpsMapElementAddEventHandler>();
                services.AddScoped<IDmpsEventHandler, DmpsMapElementMoveEventHandler>();
                services.AddScoped<IDmpsEventHandler, DmpsMapElementRemoveEventHandler>();
                services.AddScoped<IDmpsEventHandler, DmpsMapElementUpdateEventHandler>();

                services.AddScoped<IDmpsEventHandler, DmpsMapLayerAddEventHandler>();
                services.AddScoped<IDmpsEventHandler, DmpsMapLayerRemoveEventHandler>();
                services.AddScoped<IDmpsEventHandler, DmpsMapLayerUpdateEventHandler>();

                services.AddScoped<IDmpsEventHandler, DmpsMapUpdateViewportParametersEventHandler>();
                services.AddScoped<IDmpsEventHandler, DmpsMapUpdateWeatherInfoEventHandler>();

                services.AddScoped<IDmpsEventHandler, DmpsMapLinkedMapAddEventHandler>();
                services.AddScoped<IDmpsEventHandler, DmpsMapLinkedMapRemoveEventHandler>();
                services.AddScoped<IDmpsEventHandler, DmpsMapLinkedMapUpdateEventHandler>();
            
            //MEPS
            services.AddTransient<DatabaseMapEventPersistentStorage>();
            
            //MEBPS
            services.AddTransient<DatabaseMapEventBufferPersistentStorage>();
            
            //State Services
            services.AddScoped<IMapStateFacade, MapStateFacade>();
            // The storage services are scoped alongside the facade, so within a scope they share
            // the same factory instances registered above.
            services.AddScoped<IMapStorageService, MapStorageService>();
            services.AddScoped<IMapEventStorageService, MapEventStorageService>();
            services.AddScoped<IMapEventBufferStorageService, MapEventBufferStorageService>();

            //Internal
            services.AddScoped<IMapSubservice, MapSubservice>();
            services.AddScoped<IMapNamingSubservice, MapNamingSubservice>();
            
            services.AddScoped<IMapResourceLayerValidationSubservice, MapResourceLayerValidationSubservice>();
            services.AddScoped<IMapResourceLayerConfigurationSubservice, MapResourceLayerConfigurationSubservice>();
            
            services.AddScoped<IGetResourceMarkerContractCreator, GetResourceMarkerContractCreator>(); 
            
            //Strict
            services.AddScoped<IMapFacade, MapFacade>();
            // These facades and map services are scoped and share one instance per scope.
            services.AddScoped<IMapEditingFacade, MapEditingFacade>();
            services.AddScoped<IMapStreamWatchingFacade, MapStreamWatchingFacade>();
            services.AddScoped<IMapEventFacade, MapEventFacade>();
            
            services.AddScoped<IMapHubService, MapHubService>();
            services.AddScoped<IMapObjectService, MapObjectService>();
            services.AddScoped<IMapAlarmService, MapAlarmService>();
            services.AddScoped<IMapNoteService, MapNoteService>();
            services.AddScoped<IMapStreamLayerService, MapStreamLayerService>();
            // This is the only singleton here, so one instance is shared across all scopes for the
            // application's lifetime. Because it outlives every scope, only singleton or transient
            // services can be safely injected into its constructor.
            services.AddSingleton<IMapObjectHubSubscriberService, MapObjectHubSubscriberService>();
            
            //Strategies
            services.AddScoped<IEventAddingStrategyFactory, EventAddingStrategyFactory>();
            // Three implementations share IEventAddingStrategy. The scoped factory above can take
            // them as an IEnumerable, receiving them in this order: no streaming, manual refresh,
            // live streaming.
            services.AddScoped<IEventAddingStrategy, NoStreamingEventAddingStrategy>();
            services.AddScoped<IEventAddingStrategy, ManualRefreshEventAddingStrategy>();
            services.AddScoped<IEventAddingStrategy, LiveStreamingEventAddingStrategy>();

            services.AddScoped<IStreamingModeSwitchingStrategyFactory, StreamingModeSwitchingStrategyFactory>();
            // The same pattern applies to streaming mode switching. Three
            // IStreamingModeSwitchingStrategy implementations enumerate as disabled, manual
            // refresh and live, and a single-instance injection gets the live one.
            services.AddScoped<IStreamingModeSwitchingStrategy, DisabledStreamingModeSwitchingStrategy>();
            services.AddScoped<IStreamingModeSwitchingStrategy, ManualRefreshStreamingModeSwitchingStrategy>();
            services.AddScoped<IStreamingModeSwitchingStrategy, LiveStreamingModeSwitchingStrategy>();

            //Synchronization
            services.AddScoped<IMapSynchronizationSubservice, MapSynchronizationSubservice>();
            services.AddScoped<IMapElementSynchronizationSubservice, MapElementSynchronizationSubservice>();
            services.AddScoped<IMapObjectSynchronizationSubservice, MapObjectSynchronizationSubservice>();

            //UserSetting
            services.AddScoped<IMapUserSettingService, MapUserSettingService>();
            services.AddScoped<IMapUserSettingSynchronizationSubservice, MapUserSettingSynchronizationSubservice>();

            //GlobalSettings
            services.AddScoped<IMapSettingService, MapSettingService>();
            
            //Visibility
            services.AddScoped<IMapObjectsVisibilityService, MapObjectsVisibilityService>();

            //Query Reports
            services.AddQueryReports();
        }

        /// <summary>
        /// Being private and static, this can only be called from inside the partial class. It
        /// registers the send and receive jobs, the senders, the receivers with their protocol
        /// clients, and the message helpers they use.
        /// </summary>
        private static void AddEmailing(this IServiceCollection services)
        {
            // The sending and receiving agent jobs are scoped, so each scope gets its own pair of
            // job instances.
            services.AddScoped<IEmailAgentJob, EmailAgentJob>();
            services.AddScoped<IEmailReceiveAgentJob, EmailReceiveAgentJob>();
            
            services.AddScoped<IEmailAgentMailServer, EmailAgentMailServer>();
            
            services.AddScoped<IEmailAgentExchange, EmailAgentExchange>();
            
            services.AddScoped<IEmailSenderExchange, EmailSenderExchange>();
            services.AddScoped<IEmailSettingsResolver, EmailSettingsResolver>();
            services.AddScoped<IEmailMessageSender, EmailMessageSender>();
            // IEmailSender resolves to the SMTP implementation, while IEmailSenderExchange is a
            // separate interface. The two senders are therefore injected by different types rather
            // than picked from one collection.
            services.AddScoped<IEmailSender, EmailSenderSmtp>();
            
            services.AddScoped<IEmailReceiverExchange, ExchangeEmailReceiver>();
            
            // This extension adds further Exchange services to the same collection. If any of them
            // repeats an interface registered here, the later registration decides what a
            // single-instance injection receives.
            services.AddExchangeServices();
            
            // Two receivers share IEmailReceiverMailkit, IMAP first and POP3 second. A collection
            // injection gets both in that order, and a single-instance injection gets
            // Pop3EmailReceiverMailkit.
            services.AddScoped<IEmailReceiverMailkit, ImapEmailReceiverMailkit>();
            services.AddScoped<IEmailReceiverMailkit, Pop3EmailReceiverMailkit>();
            
            // The inbox clients use separate IMAP and POP3 interfaces, so each receiver can depend
            // on the client for its own protocol without choosing from a collection.
            services.AddScoped<IImapEmailInboxClient, ImapEmailInboxClient>();
            services.AddScoped<IPop3EmailInboxClient, Pop3EmailInboxClient>();
            services.AddScoped<IMimeMessageConverter, MimeMessageConverter>();
            
            // These helpers are scoped and registered once each, so every consumer in a scope
            // shares one creator, priority converter and message id service.
            services.AddScoped<IMailMessageCreator, MailMessageCreator>();
            services.AddScoped<IPriorityConverter, PriorityConverter>();
            services.AddScoped<IMessageIdService, MessageIdService>();
        }
    }
}
