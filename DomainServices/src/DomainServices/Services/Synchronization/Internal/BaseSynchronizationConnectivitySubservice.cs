/*
 * Tracks when the broker connection was last seen, keeping the latest time in the shared
 * connection state service and leaving database storage to subclasses.
 * TryUpdateLastBrokerConnectionDate saves to the database only when the stored time is missing or
 * more than 30 seconds old.
 */
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;

namespace DomainServices.Services.Synchronization.Internal
{
	public abstract class BaseSynchronizationConnectivitySubservice : ISynchronizationConnectivitySubservice
    {
        protected readonly ISynchronizationConnectionStateService synchronizationConnectionStateService;
        /// <summary>
        /// Example: if the stored time is 12:00:00, an update at 12:00:20 skips saving, while one
        /// at 12:00:31 saves.
        /// </summary>
        private static readonly TimeSpan timePeriodBetweenDatabaseSaving = TimeSpan.FromSeconds(30);
        public abstract Task CheckForConnectivity();
        public abstract Task DeleteRabbitConnection();

        protected abstract Task SaveLastBrokerConnectionDateToDatabase(DateTime? lastConnectionBrokerDate);
        protected abstract Task<DateTime?> GetLastBrokerConnectionDateToDatabase();

        public BaseSynchronizationConnectivitySubservice(ISynchronizationConnectionStateService synchronizationConnectionStateService)
        {
            this.synchronizationConnectionStateService = synchronizationConnectionStateService;
        }

        /// <summary>
        /// Reads only the in-memory state, not the database, so it returns a completed task.
        /// </summary>
        public Task<DateTime?> GetLastBrokerConnectionDate()
        {
            return Task.FromResult(synchronizationConnectionStateService.GetLastBrokerConnectionDateTime());
        }

        public async Task TryUpdateLastBrokerConnectionDate()
        {
            var lastBrokerConnectionDatabaseDate = await GetLastBrokerConnectionDateToDatabase();
            var currentDate = DateTime.UtcNow;

            if(lastBrokerConnectionDatabaseDate == null || currentDate - lastBrokerConnectionDatabaseDate > timePeriodBetweenDatabaseSaving)
                await SaveLastBrokerConnectionDateToDatabase(currentDate);

            // Runs even when saving was skipped, so the in-memory time can be up to 30 seconds
            // newer than the database.
            synchronizationConnectionStateService.SetLastBrokerConnectionDateTime(currentDate);
        }
    }
}
