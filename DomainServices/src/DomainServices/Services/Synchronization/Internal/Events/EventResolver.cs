/*
 * Resolves a synchronization event through the handler picked by the handler matcher. When a
 * mission event resolves successfully, a refresh request for it is recorded in the shared mission
 * refresh container. Events that the event storage reports as already applied, or whose category
 * is removed, are never passed to a handler. The storage comes from the provider once, at
 * construction.
 */
using Common.Logging;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.Synchronization.RefreshJobs;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.RefreshJobs;
using DomainServices.Services.Synchronization.Helpers;

namespace DomainServices.Services.Synchronization.Internal.Events
{
    public class EventResolver : IEventResolver
    {
        private readonly ILogger logger;
        private readonly IEventStorage eventStorage;
        private readonly ISynchronizationEventHandlerMatcher synchronizationEventHandlerMatcher;
        private readonly IMissionEventSynchronizationRefreshRequestContainer missionEventSynchronizationRefreshRequestContainer;

        public EventResolver(ILogger logger, IEventStorageProvider eventStorageProvider, ISynchronizationEventHandlerMatcher synchronizationEventHandlerMatcher, IMissionEventSynchronizationRefreshRequestContainer missionEventSynchronizationRefreshRequestContainer) {
            eventStorage = eventStorageProvider.GetEventStorage();
            this.logger = logger;
            this.synchronizationEventHandlerMatcher = synchronizationEventHandlerMatcher;
            this.missionEventSynchronizationRefreshRequestContainer = missionEventSynchronizationRefreshRequestContainer;
        }

        private static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Returns false both when the event is filtered out and when the handler reports failure,
        /// so the result alone does not say which happened. There is no null guard, so a null event
        /// fails with NullReferenceException at the Id lookup.
        /// </summary>
        public async Task<bool> ResolveEvent(BaseSynchronizationEvent synchronizationEvent) {
            if (await CheckIfEventShouldBeResolved(synchronizationEvent)) {
                var handler = synchronizationEventHandlerMatcher.GetValidSynchronizationHandler(synchronizationEvent);

                var result = await handler.ResolveEvent(synchronizationEvent);

                // Refresh requests are added only for mission events that resolved successfully;
                // each is keyed by the event Id and wraps the whole event.
                if (result && synchronizationEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent) {
                    ProcessMissionEvent(missionSynchronizationEvent);
                }
                return result;
            }
            return false;
        }

        private void ProcessMissionEvent(BaseMissionSynchronizationEvent missionSynchronizationEvent) {
            missionEventSynchronizationRefreshRequestContainer.TryAdd(missionSynchronizationEvent.Id, new MissionEventSynchronizationRefreshRequestDto(missionSynchronizationEvent));
        }

        private async Task<bool> CheckIfEventShouldBeResolved(BaseSynchronizationEvent currentEvent) {
           
            // The order is the reverse of EventConsumer's: the storage is queried first, even for
            // events whose category is removed, and the category check runs only when the event is
            // not yet applied.
            return !await eventStorage.CheckIfEventWasApplied(currentEvent.Id) && !SynchronizationEventHelper.RemovedEventCategories.Contains(currentEvent.EventCategory);
        }
    }
}
