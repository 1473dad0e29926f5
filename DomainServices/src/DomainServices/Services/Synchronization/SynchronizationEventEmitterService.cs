/*
 * Emits synchronization events through the events subservice unless a suppression scope is active.
 * BeginSynchronizationSuspendedEventEmittingScope stores a scope object in an instance field.
 * While that field is set, only events whose category is in NonSuspendableEventCategories are
 * forwarded. Disposing the scope clears the field. The field holds one scope, not a count, so
 * scopes do not nest: disposing any of them ends suppression for all.
 */
using System;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using System.Linq;
using DomainServices.Services.Synchronization.Helpers;

namespace DomainServices.Services.Synchronization
{
    public class SynchronizationEventEmitterService : ISynchronizationEventEmitterService
    {
        private readonly ISynchronizationEventsSubservice synchronizationEventsSubservice;
        /// <summary>
        /// Null means no suppression is in effect.
        /// </summary>
        private SynchronizationSuspressedEventEmittingScope synchronizationSuspendedEventEmittingScope;

        public SynchronizationEventEmitterService(ISynchronizationEventsSubservice synchronizationEventsSubservice)
        {
            this.synchronizationEventsSubservice = synchronizationEventsSubservice;
        }

        public IDisposable BeginSynchronizationSuspendedEventEmittingScope()
        {
            synchronizationSuspendedEventEmittingScope = new SynchronizationSuspressedEventEmittingScope(this);
            return synchronizationSuspendedEventEmittingScope;
        }

        public async Task EmitEvent(BaseSynchronizationEvent currentEvent, bool skipSynchronizationHandlerScope = false)
        {
            // With no scope active every event passes. Inside a scope, events of other categories
            // are dropped, not queued for later.
            if (synchronizationSuspendedEventEmittingScope == null || SynchronizationEventHelper.NonSuspendableEventCategories.Contains(currentEvent.EventCategory))
            {
                // The third argument is always false from this service.
                await synchronizationEventsSubservice.EmitEvent(currentEvent, skipSynchronizationHandlerScope, false);                
            }
        }
        public class SynchronizationSuspressedEventEmittingScope : IDisposable
        {
            private readonly SynchronizationEventEmitterService synchronizationEventEmitterService;

            public SynchronizationSuspressedEventEmittingScope( SynchronizationEventEmitterService synchronizationEventEmitterService)
            {
                this.synchronizationEventEmitterService = synchronizationEventEmitterService;
            }

            public void Dispose()
            {
                // Clears the field whichever scope is currently stored, even if a newer scope
                // replaced this one.
                synchronizationEventEmitterService.synchronizationSuspendedEventEmittingScope = null;
            }
        }
    }
}
