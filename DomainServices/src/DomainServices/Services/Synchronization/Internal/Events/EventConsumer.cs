/*
 * Dispatches one incoming synchronization event to the handler picked by the handler matcher.
 * Before that, it filters out events whose category is listed as removed and events the event
 * storage reports as already applied. The storage is taken from the provider once, at
 * construction, and reused for every event. When a handler fails, the error is logged with the
 * event serialized to JSON and then rethrown to the caller.
 */
using Common.Logging;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Services.Synchronization.Helpers;

namespace DomainServices.Services.Synchronization.Internal.Events
{
    public class EventConsumer : IEventConsumer
    {
        private readonly ILogger logger;
        private readonly IEventStorage eventStorage;
        private readonly ISynchronizationEventHandlerMatcher synchronizationEventHandlerMatcher;

        public EventConsumer(ILogger logger, IEventStorageProvider eventStorageProvider, ISynchronizationEventHandlerMatcher synchronizationEventHandlerMatcher) {
            eventStorage = eventStorageProvider.GetEventStorage();
            this.logger = logger;
            this.synchronizationEventHandlerMatcher = synchronizationEventHandlerMatcher;
        }

        public async Task ConsumeEvent(BaseSynchronizationEvent synchronizationEvent) {
            if (synchronizationEvent == null) {
                throw new ArgumentNullException(nameof(synchronizationEvent));
            }

            // A skipped event returns quietly without reaching a handler, so the caller cannot
            // tell a skip from a successful handling.
            if (!await ShouldEventBeConsuming(synchronizationEvent)) {
                return;
            }

            try {
                var handler = synchronizationEventHandlerMatcher.GetValidSynchronizationHandler(synchronizationEvent);

                await handler.HandleEvent(synchronizationEvent);
            } catch (Exception ex) {
                // Mission events and other events differ only in the log message prefix. Both
                // branches use a bare throw, so the original exception and stack trace reach the
                // caller, while the logged SynchronizationException wraps that exception as its
                // inner exception.
                if (synchronizationEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent) {
                    logger.Error(new SynchronizationException("Error on mission event consuming: " + missionSynchronizationEvent.ToJson(), ex));

                    throw;
                }
                logger.Error(new SynchronizationException("Error on global event consuming: " + synchronizationEvent.ToJson(), ex));

                throw;
            }
        }

        private async Task<bool> ShouldEventBeConsuming(BaseSynchronizationEvent currentEvent) {
            // The category filter runs first, and the storage is queried only when the category is
            // still allowed, so removed categories never cost a storage lookup.
            var shouldApply = !SynchronizationEventHelper.RemovedEventCategories.Contains(currentEvent.EventCategory);

            if (shouldApply) {
                shouldApply = !await eventStorage.CheckIfEventWasApplied(currentEvent.Id);
            }

            return shouldApply;
        }
    }
}
