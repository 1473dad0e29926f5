/*
 * Emits synchronization events either at once or, while a transaction scope is open, by buffering
 * them for one batched emit on commit. Each emit runs under an impersonated security context: the
 * site comes from the event and the user data is copied from the caller's context. The events then
 * go to a strategy picked from the store, publish and internal-queue flags, and afterwards the
 * clients notifier is told that something changed. The transaction scope lives in a single field
 * on the emitter, so BeginTransaction, EmitEvent and the scope's Dispose all share it.
 */
using System.Collections.Concurrent;
using Common.Enums.EntityEnums;
using Common.Logging;
using Common.Security;
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainModel.Security;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.EventEmitterStrategies;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Services.Synchronization.Internal.EventEmitterStrategies;

namespace DomainServices.Services.Synchronization.Internal.Events
{
    public class EventEmitter: IEventEmitter
    {
        private readonly ISynchronizationSettingsService synchronizationSettingsService;
        private readonly IEventStorageProvider eventStorageProvider;
        private readonly IEventInternalQueueStorage eventInternalQueueStorage;
        private readonly ISynchronizationRabbitProvider rabbitProvider;
        private readonly ISynchronizationClientsClientNotifier synchronizationClientsClientNotifier;
        private readonly ILogger logger;
        private readonly ISecurityContextProvider securityContextProvider;
        

        public EventEmitter(ISecurityContextProvider securityContextProvider, ISynchronizationSettingsService synchronizationSettingsService, IEventInternalQueueStorage eventInternalQueueStorage, IEventStorageProvider eventStorageProvider, ISynchronizationRabbitProvider rabbitProvider, ISynchronizationClientsClientNotifier synchronizationClientsClientNotifier, ILogger logger) {
            this.securityContextProvider = securityContextProvider;
            this.eventStorageProvider = eventStorageProvider;
            this.eventInternalQueueStorage = eventInternalQueueStorage;
            this.rabbitProvider = rabbitProvider;
            this.synchronizationSettingsService = synchronizationSettingsService;
            this.synchronizationClientsClientNotifier = synchronizationClientsClientNotifier;
            this.logger = logger;
        }

        /// <summary>
        /// Reuses a scope that is already open instead of nesting a new one, so a second
        /// BeginTransaction returns the same object, and disposing either handle ends buffering for
        /// both.
        /// </summary>
        public IEventTransactionScope BeginTransaction() {
            if (transaction == null) {
                transaction = new EventTransactionScope(this);
            }

            return transaction;
        }
        /// <summary>
        /// Returns the strategy's result when emitting at once, but returns true whenever the event
        /// is only buffered in an open transaction, because the real emit happens later in Commit.
        /// </summary>
        public async Task<bool> EmitEvent(BaseSynchronizationEvent currentEvent, string exchangeName, bool store, bool publish, bool internalQueue, List<string> headers) {
            var success = false;
            if (currentEvent == null) {
                throw new ArgumentNullException(nameof(currentEvent));
            }

            // Without synchronization nothing is emitted and false is returned, even inside a
            // transaction, as that role has no event storage.
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.NoSynchronization) {
                return success;
            }

            // The exchange is checked only after the role check, so under NoSynchronization an
            // empty exchange name is accepted and simply ignored.
            if (String.IsNullOrEmpty(exchangeName)) {
                throw new ArgumentNullException(nameof(exchangeName));
            }

            // The context is read before impersonation starts, so the user id, user type and role
            // copied into each claim come from the caller, and only the site is swapped for the
            // event's SiteId.
            var context = securityContextProvider.Get();

            var claim = new ClaimsWithSiteIdContract
            {
                SiteId = currentEvent.SiteId.Value,
                TypeOfUser = (int)context.TypeOfUser,
                CreateDate = DateTime.UtcNow,
                UserId = context.UserId,
                CurrentRoleId = context.CurrentRoleId
            };
            using (securityContextProvider.Impersonate(claim)) {
                // AddEvent only stores the event, so the impersonation around it matters only on
                // the immediate path; Commit later builds its own claim from the stored context.
                if (transaction == null) {
                    success = await Emit(currentEvent, exchangeName, store, publish, internalQueue, context, headers);
                } else {
                    transaction.AddEvent(currentEvent, exchangeName, store, publish, internalQueue, context, securityContextProvider, headers);
                    success = true;
                }
            }

            return success;
        }

        /// <summary>
        /// Batch path used by Commit. An empty list does nothing and skips the change notification.
        /// Otherwise every event is emitted under one claim built from the first event's SiteId, so
        /// a batch that mixes sites runs entirely under the first site.
        /// </summary>
        private async Task Emit(List<BaseSynchronizationEvent> events, string exchangeName, bool store, bool publish, bool internalQueue, ISecurityContext context, List<string> headers) {
            if (events.Count > 0) {
                using var securityContextProvider = this.securityContextProvider.Impersonate(new ClaimsWithSiteIdContract {
                    SiteId = events.First().SiteId.Value,
                    TypeOfUser = (int)context.TypeOfUser,
                    CreateDate = DateTime.UtcNow,
                    UserId = context.UserId,
                    CurrentRoleId = context.CurrentRoleId
                });
                var strategy = GetValidStrategy(store, publish, internalQueue);
                await strategy.EmitEvents(events, exchangeName, headers);
                synchronizationClientsClientNotifier.MarkChange();
            }

        }

        /// <summary>
        /// Single-event path. It impersonates again with a newly built claim, nested inside the one
        /// opened by EmitEvent, and marks a change even when the strategy reports false.
        /// </summary>
        private async Task<bool> Emit(BaseSynchronizationEvent currentEvent, string exchangeName, bool store, bool publish, bool internalQueue, ISecurityContext context, List<string> headers) {
            var success = false;

            var claim = new ClaimsWithSiteIdContract
            {
                SiteId = currentEvent.SiteId.Value,
                TypeOfUser = (int)context.TypeOfUser,
                CreateDate = DateTime.UtcNow,
                UserId = context.UserId,
                CurrentRoleId = context.CurrentRoleId
            };
            using (securityContextProvider.Impersonate(claim)) {
                var strategy = GetValidStrategy(store, publish, internalQueue);

                success = await strategy.EmitEvent(currentEvent, exchangeName, headers);
                synchronizationClientsClientNotifier.MarkChange();
            }

            return success;
        }

        /// <summary>
        /// The internal-queue flag overrides the other two: for example, store true, publish false
        /// and internalQueue true yields the internal-queue strategy, and storage is never touched.
        /// Otherwise the store and publish pair selects store-and-publish, store only or publish
        /// only. A new strategy object is created on every call.
        /// </summary>
        private IEventEmitterStrategy GetValidStrategy(bool store, bool publish, bool internalQueue) {
            if (internalQueue) {
                return new InternalQueueEventEmitterStrategy(eventInternalQueueStorage);

            }

            if (store && publish) {
                return new StoreAndPublishEventEmitterStrategy(logger, eventStorageProvider, rabbitProvider);
            }

            if (store && !publish) {
                return new StoreEventEmitterStrategy(eventStorageProvider);

            }
            if (!store && publish) {
                return new PublishEventEmitterStrategy(rabbitProvider, logger);
            }

            // Reached only when all three flags are false.
            throw new SynchronizationException("Invalid configuration for GetValidStrategy");
        }

        /// <summary>
        /// Per-instance buffer state. It is non-null only between BeginTransaction and the scope's
        /// Dispose, and it is shared by every caller using this emitter instance.
        /// </summary>
        EventTransactionScope transaction = null;

        /// <summary>
        /// Collects the events passed to EmitEvent while it is open and emits them as one batch
        /// through the emitter's list overload.
        /// </summary>
        private sealed class EventTransactionScope : IEventTransactionScope
        {
            private readonly EventEmitter eventEmitter;
            private readonly List<TransactionalEvent> transactionalEvents = new List<TransactionalEvent>();
            
            public EventTransactionScope(EventEmitter eventEmitter) {
                this.eventEmitter = eventEmitter;
            }
            public void AddEvent(BaseSynchronizationEvent currentEvent, string exchangeName, bool store, bool publish, bool internalQueue,
                ISecurityContext context, ISecurityContextProvider securityContextProvider, List<string> headers) {
                var a = new TransactionalEvent(currentEvent, exchangeName, store, publish, internalQueue, context, securityContextProvider, headers);

                transactionalEvents.Add(a);
            }

            /// <summary>
            /// Only the first buffered item's exchange, flags, context and headers are used for the
            /// whole batch; settings passed with later events are ignored. The list is not cleared,
            /// so a second Commit emits every event again.
            /// </summary>
            public async Task Commit() {
                var item = transactionalEvents.FirstOrDefault();

                if (item != null) {
                    var events = transactionalEvents.Select(a => a.CurrentEvent).ToList();
                    // Headers come from the TransactionalEvent headers passed to AddEvent.
                    await eventEmitter.Emit(events, item.ExchangeName, item.ShouldStore, item.ShouldPublish, item.ShouldBeInternalQueue, item.Context, item.Headers);
                }
            }

            /// <summary>
            /// Clears the emitter's field without emitting, so any event not committed before
            /// disposal is dropped.
            /// </summary>
            public void Dispose() {
                eventEmitter.transaction = null;
            }

            public class TransactionalEvent
            {
                public BaseSynchronizationEvent CurrentEvent;
                public string ExchangeName { get; }
                public bool ShouldStore { get; }
                public bool ShouldPublish { get; }
                public bool ShouldBeInternalQueue { get; }
                public List<string> Headers { get; }
                public ISecurityContext Context { get; }
                public ISecurityContextProvider SecurityContextProvider { get; }

                public TransactionalEvent(BaseSynchronizationEvent currentEvent, string exchangeName, bool store, bool publish, bool shouldBeInternalQueue, ISecurityContext context, ISecurityContextProvider securityContextProvider, List<string> headers) {
                    // A null headers list becomes an empty one, so Commit never hands null headers
                    // to the strategy.
                    Headers = headers ?? new List<string>();
                    CurrentEvent = currentEvent;
                    ShouldPublish = publish;
                    ShouldStore = store;
                    ExchangeName = exchangeName;
                    ShouldBeInternalQueue = shouldBeInternalQueue;
                    Context = context;
                    SecurityContextProvider = securityContextProvider;
                }
            }

        }

    }
}
