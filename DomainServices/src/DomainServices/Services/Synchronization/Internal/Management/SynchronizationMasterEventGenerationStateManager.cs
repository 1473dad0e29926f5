/*
 * Tracks which synchronization missions and clients are being processed, plus an on/off processing
 * flag, all in static fields shared by every instance in the process. The mission and client lists
 * are only read or changed while holding a single-slot semaphore, so the pair added by one call
 * goes in together. The Get methods return ToList copies, so later changes don't reach the caller.
 * The enable flag is set and read without the semaphore.
 */
using DomainServices.Interfaces.Synchronization.Internal.Management;

namespace DomainServices.Services.Synchronization.Internal.Management {
    public class SynchronizationMasterEventGenerationStateManager : ISynchronizationMasterEventGenerationStateManager {
        private static readonly List<Guid> processedSynchronizationMissions = new List<Guid>();
        private static readonly List<Guid> processedSynchronizationClients = new List<Guid>();
        private static bool isProcessingEnabled = false;
        /// <summary>
        /// An initial and maximum count of 1 lets one caller at a time hold it, across awaits.
        /// </summary>
        private static SemaphoreSlim processingSemaphose = new SemaphoreSlim(1, 1);

        public async Task AddSynchronizationMissionToProcessing(Guid synchronizationMissionId, Guid clientId) {
            await processingSemaphose.WaitAsync();

            // Nothing checks for duplicates, so adding the same mission twice leaves two entries.
            processedSynchronizationMissions.Add(synchronizationMissionId);
            processedSynchronizationClients.Add(clientId);

            processingSemaphose.Release();
        }

        public Task DisableProcessing() {
            isProcessingEnabled = false;

            return Task.CompletedTask;
        }

        public async Task<bool> IsClientProcessing(Guid clientId) {
            await processingSemaphose.WaitAsync();

            var result = processedSynchronizationClients.Contains(clientId);

            processingSemaphose.Release();

            return result;
        }

        public Task EnableProcessing() {
            isProcessingEnabled = true;

            return Task.CompletedTask;
        }

        public async Task<List<Guid>> GetProcessedMissions() {
            await processingSemaphose.WaitAsync();

            var result = processedSynchronizationMissions.ToList();

            processingSemaphose.Release();

            return result;
        }

        public async Task<List<Guid>> GetProcessedClients() {
            await processingSemaphose.WaitAsync();

            var result = processedSynchronizationClients.ToList();

            processingSemaphose.Release();

            return result;
        }

        public Task<bool> IsProcessingEnabled() {
            return Task.FromResult(isProcessingEnabled);
        }

        public async Task RemoveMissionFromProcessing(Guid synchronizationMissionId, Guid clientId) {
            await processingSemaphose.WaitAsync();

            // List.Remove drops only the first matching entry. A client added for two missions
            // stays reported by IsClientProcessing until both pairs are removed.
            processedSynchronizationClients.Remove(clientId);
            processedSynchronizationMissions.Remove(synchronizationMissionId);

            processingSemaphose.Release();
        }
    }
}
