/*
 * Keeps two batch sizes, one for events and one for documents, and adjusts each after a run from
 * how many items were handled and how long it took. A full batch that finishes in under 3 seconds
 * doubles the size up to 2000, and any run over 15 seconds halves it down to 10. Both sizes are
 * static, so every instance reads and changes the same values.
 */
using DomainServices.Interfaces.Synchronization.Internal;

namespace DomainServices.Services.Synchronization.Internal
{
    public class EventBatchSizeManager : IEventBatchSizeManager
    {
        private readonly object _lock = new();
        private readonly object _docsLock = new();
        /// <summary>
        /// Starts at 100 and is changed only by the update methods below.
        /// </summary>
        private static int _currentBatchSize = 100;
        private static int _currentDocxBatchSize = 100;

        private const int MinBatchSize = 10;
        private const int MaxBatchSize = 2000;

        private static readonly TimeSpan FastThreshold = TimeSpan.FromSeconds(3);
        private static readonly TimeSpan SlowThreshold = TimeSpan.FromSeconds(15);

        public int GetCurrentBatchSize()
        {
            lock (_lock)
            {
                return _currentBatchSize;
            }
        }

        public int GetCurrentDocBatchSize()
        {
            lock (_docsLock)
            {
                return _currentDocxBatchSize;
            }
        }

        public void UpdateDocsBatchSizeAfterRun(int eventsCount, TimeSpan swElapsed)
        {
            lock (_lock)
            {
                // An empty run leaves the size unchanged, so an idle period neither grows nor
                // shrinks it.
                if (eventsCount == 0)
                {
                    return;
                }

                // Only a full batch grows the size, for example 100 documents in 2 seconds gives
                // 200, and 1500 gives 2000 rather than 3000.
                if (eventsCount == _currentDocxBatchSize && swElapsed < FastThreshold)
                {
                    _currentDocxBatchSize = Math.Min(_currentDocxBatchSize * 2, MaxBatchSize);
                    return;
                }

                // Runs between 3 and 15 seconds, or partial batches under 3 seconds, keep the
                // size; for example 15 halved is 7, which is clamped to 10.
                if (swElapsed > SlowThreshold)
                {
                    _currentDocxBatchSize = Math.Max(_currentDocxBatchSize / 2, MinBatchSize);
                }
            }
        }

        public void UpdateBatchSizeAfterRun(int processedCount, TimeSpan elapsed)
        {
            lock (_lock)
            {
                if (processedCount == 0)
                {
                    return;
                }

                // Same rule as for documents: 100 events in 2 seconds raises the next batch to
                // 200.
                if (processedCount == _currentBatchSize && elapsed < FastThreshold)
                {
                    _currentBatchSize = Math.Min(_currentBatchSize * 2, MaxBatchSize);
                    return;
                }

                if (elapsed > SlowThreshold)
                {
                    _currentBatchSize = Math.Max(_currentBatchSize / 2, MinBatchSize);
                }
            }
        }
    }
}
