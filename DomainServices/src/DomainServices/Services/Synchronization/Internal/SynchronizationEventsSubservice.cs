/*
 * Decides whether a synchronization event goes out, to which clients and with which flags, then
 * hands it to the event emitter. EmitEvent first runs ShouldEmitEvent, which drops events raised
 * inside a synchronization handler scope and fills the event's Headers with recipient client
 * names. If that list is empty, nothing is emitted. Otherwise the current user session is attached
 * if missing, the publish and internal-queue flags are worked out, and the event goes to
 * IEventEmitter with its Headers. BeginTransaction passes straight through to the same emitter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Security.Sessions;
using DomainServices.Services.Synchronization.Handlers;
using DomainServices.Services.Synchronization.Helpers;
using Framework.DataAccess;

namespace DomainServices.Services.Synchronization.Internal
{
    public class SynchronizationEventsSubservice : ISynchronizationEventsSubservice
    {
        private readonly IEventEmitter eventPublisher;
        private readonly IUserSessionManager userSessionManager;
        private readonly ISynchronizationMasterStateManager synchronizationMasterStateManager;
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
        private readonly ISynchronizationSettingsService synchronizationSettingsService;
        private readonly ISynchronizationEventRouterService synchronizationEventRouterService;
        private readonly ISynchronizationClientConnectionStateService synchronizationStateService;
        private readonly ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice;

        public SynchronizationEventsSubservice(
            ISynchronizationEventRouterService synchronizationEventRouterService, 
            IEventEmitter eventPublisher,
            ISynchronizationClientConnectionStateService synchronizationStateService,
            IUserSessionManager userSessionManager,
            ISynchronizationSettingsService synchronizationSettingsService,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
            ISynchronizationMasterStateManager synchronizationMasterStateManager,
            ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice
            )
        {
            this.synchronizationEventRouterService = synchronizationEventRouterService;
            this.eventPublisher = eventPublisher;
            this.synchronizationStateService = synchronizationStateService;
            this.userSessionManager = userSessionManager;
            this.synchronizationSettingsService = synchronizationSettingsService;
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
            this.synchronizationMasterStateManager = synchronizationMasterStateManager;
            this.synchronizationClientSynchronizationModeSubservice = synchronizationClientSynchronizationModeSubservice;
        }

        /// <summary>
        /// skipSynchronizationHandlerScope lets a caller inside a handler scope still emit.
        /// forwarded marks an event relayed from another node, whose first header is read as its
        /// sender. ShouldEmitEvent must run first because it both filters and rewrites Headers,
        /// which the emitter call later reads.
        /// </summary>
        public async Task EmitEvent(BaseSynchronizationEvent currentEvent, bool skipSynchronizationHandlerScope = false, bool forwarded = false)
        {
            if (await ShouldEmitEvent(currentEvent, skipSynchronizationHandlerScope, forwarded))
            {
                // ProvideSessionData fills and returns the same instance, so the reassignment
                // keeps the event the caller passed in.
                currentEvent = await ProvideSessionData(currentEvent);

                bool publishEvent = await ShouldPublishEvent(currentEvent);
                // This is true only for a master in realtime or reset state, so clients never
                // queue events internally here.
                bool saveToInternalQueue = await ShouldSaveToInternalQueue(currentEvent);

                var exchangeNameToSend = GetExchangeNameToPublish(currentEvent);

                // The Headers built by ShouldEmitEvent travel with the event as its recipient
                // list.
                await eventPublisher.EmitEvent(currentEvent, exchangeNameToSend, true, publishEvent, saveToInternalQueue, currentEvent.Headers);
            }
            return;
        }

        /// <summary>
        /// Returns the emitter's own transaction scope; none of this class's state takes part in
        /// it.
        /// </summary>
        public IEventTransactionScope BeginTransaction()
        {
            return eventPublisher.BeginTransaction();
        }

        /// <summary>
        /// Every call resolves to the same exchange name from SynchronizationNamingHelper.
        /// </summary>
        private static string GetExchangeNameToPublish(BaseSynchronizationEvent currentEvent)
        {
            return SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName();
        }

        public async Task<BaseSynchronizationEvent> ProvideSessionData(BaseSynchronizationEvent currentEvent)
        {
            // A session already set on the event is left unchanged; only a null one is filled from
            // the user session manager.
            if (currentEvent.CurrentSession == null)
            {
                currentEvent.CurrentSession = await userSessionManager.GetCurrentUserSession();
            }
            return currentEvent;
        }

        private async Task<bool> ShouldEmitEvent(BaseSynchronizationEvent synchronizationEvent, bool skipSynchronizationHandlerScope, bool forwarded)
        {
            var inHandlerScope = synchronizationHandlerScopeProvider.CheckIfInHandlerScope();
            // Events raised while a synchronization handler is running are dropped unless the
            // caller passes skipSynchronizationHandlerScope.
            if (!skipSynchronizationHandlerScope && inHandlerScope)
            {
                return false;
            }
            // Headers may arrive null, and every branch below clears, adds to or counts it.
            synchronizationEvent.Headers ??= [];

            if (forwarded)
            {
                // A custom client name overrides routing: Headers becomes exactly that one name,
                // so this branch always returns true.
                if (!string.IsNullOrWhiteSpace(synchronizationEvent.CustomClientName))
                {
                    synchronizationEvent.Headers.Clear();
                    synchronizationEvent.Headers.Add(synchronizationEvent.CustomClientName);
                    return synchronizationEvent.Headers.Count > 0;
                }
                // The first header of a forwarded event names its sender. It is taken out before
                // routing and removed again after AssignClients, so the sender does not get its
                // own event back. Example: with Headers ["A"], if routing leaves ["A","B"], the
                // result is ["B"] and the event is emitted. If routing leaves only ["A"], Headers
                // ends empty and nothing is emitted.
                var sender = string.Empty;
                if (synchronizationEvent.Headers.Count > 0)
                {
                    sender = synchronizationEvent.Headers[0];
                    synchronizationEvent.Headers.RemoveAt(0);
                }

                await synchronizationEventRouterService.AssignClients(synchronizationEvent);

                if (!string.IsNullOrEmpty(sender))
                    synchronizationEvent.Headers.Remove(sender);

                return synchronizationEvent.Headers.Count > 0;
            }
            else {
                // Without a custom client name, the router chooses the recipients; a local event
                // has no sender header to strip.
                if (string.IsNullOrWhiteSpace(synchronizationEvent.CustomClientName))
                {
                    await synchronizationEventRouterService.AssignClients(synchronizationEvent);
                }
                else {
                    synchronizationEvent.Headers.Clear();
                    synchronizationEvent.Headers.Add(synchronizationEvent.CustomClientName);
                }
                return synchronizationEvent.Headers.Count > 0;
            }
        }

        private async Task<bool> ShouldSaveToInternalQueue(BaseSynchronizationEvent synchronizationEvent)
        {
            var role = synchronizationSettingsService.GetSynchronizationRole();
            // Only the master queues internally, and only while its state is realtime or reset
            // synchronization. Any other master state, or any non-master role, gives false.
            if (role == SynchronizationRoleEnum.Master)
            {
                var masterState = await synchronizationMasterStateManager.GetMasterSynchronizationState();
                return masterState == SynchronizationMasterStateEnum.RealtimeSynchronization || masterState == SynchronizationMasterStateEnum.ResetSynchronization;
            }
            else {
                return false;
            }
        }

        private async Task<bool> ShouldPublishEvent(BaseSynchronizationEvent synchronizationEvent)
        {
            return false;
        }
    }
}
