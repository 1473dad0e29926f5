using System.Collections.Concurrent;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Interfaces.Synchronization.Internal.Events;

namespace DomainServices.Services.Synchronization.Internal.Events
{
    /// <summary>
    /// Queues live in a static dictionary shared by all instances, while workers, handler and
    /// cancellation are per instance.
    /// </summary>
    public class InMemoryEventInternalQueueStorage : IEventInternalQueueStorage, IDisposable
    {
        // queue name -> queue
        private static readonly ConcurrentDictionary<string, BlockingCollection<KeyValuePair<ConsumableMessage, List<string>>>> queueContainer
            = new(StringComparer.Ordinal);

        // store per-queue worker tasks (running consumption loops)
        private readonly ConcurrentDictionary<string, Task> _workers
            = new ConcurrentDictionary<string, Task>();

        // handler that actually processes messages (provided from outside)
        private Func<ConsumableMessage, string, List<string>, Task>? _handler;

        // cancellation source for all workers
        private CancellationTokenSource? _processingCts;
        private volatile bool _processingStarted = false;
        public Task CreateInternalQueue(string name) {
            ArgumentNullException.ThrowIfNull(name);

            // Creating an existing name reuses its queue and starts at most one worker for it.
            var queue = queueContainer.GetOrAdd(name, _ => new BlockingCollection<KeyValuePair<ConsumableMessage, List<string>>>());

            // if processing already started, start a worker for this new queue
            if (_processingStarted && _processingCts != null && !_processingCts.IsCancellationRequested) {
                StartWorkerForQueue(name, queue, _processingCts.Token);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns null for an unknown name instead of throwing.
        /// </summary>
        public Task<BlockingCollection<KeyValuePair<ConsumableMessage, List<string>>>?> GetInternalQueue(string name) {
            ArgumentNullException.ThrowIfNull(name);

            queueContainer.TryGetValue(name, out var queue);
            return Task.FromResult(queue); // Task<BlockingCollection?>
        }

        public Task RemoveInternalQueue(string name) {
            ArgumentNullException.ThrowIfNull(name);

            // Completing adding ends the worker's consuming loop; any later SaveEvent with this
            // name creates a fresh queue.
            if (queueContainer.TryRemove(name, out var queue)) {
                queue.CompleteAdding();
                queue.Dispose();
            }

            // worker task will exit when the queue (BlockingCollection) is completed and enumerator ends
            _workers.TryRemove(name, out _);

            return Task.CompletedTask;
        }

        public Task SaveEvent(string name, ConsumableMessage baseSynchronizationEvent, List<string> headers) {
            ArgumentNullException.ThrowIfNull(name);
            ArgumentNullException.ThrowIfNull(baseSynchronizationEvent);
            ArgumentNullException.ThrowIfNull(headers);

            // The factory can run more than once under contention, so the worker is started only
            // for the queue that is actually stored.
            var queue = queueContainer.GetOrAdd(name, key => {
                var q = new BlockingCollection<KeyValuePair<ConsumableMessage, List<string>>>();

                return q;
            });

            // if processing has started, add worker for the stored queue (no-op if one exists)
            if (_processingStarted && _processingCts != null && !_processingCts.IsCancellationRequested) {
                StartWorkerForQueue(name, queue, _processingCts.Token);
            }

            // Add throws once the queue has been completed or disposed by RemoveInternalQueue or
            // Dispose.
            queue.Add(new KeyValuePair<ConsumableMessage, List<string>>(baseSynchronizationEvent, headers));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts one background worker per queue (idempotent).
        /// handler: message handler (message, queueName, headers) -> Task
        /// externalToken: external cancellation token (linked with internal CTS)
        /// </summary>
        public void StartProcessing(Func<ConsumableMessage, string, List<string>, Task> handler, CancellationToken externalToken) {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            // A second call is ignored, including its handler and token; the first handler stays
            // in use.
            if (_processingStarted) return;

            _handler = handler;
            _processingCts = CancellationTokenSource.CreateLinkedTokenSource(externalToken);
            var token = _processingCts.Token;

            // Set before workers start so queues created concurrently also get a worker.
            _processingStarted = true;

            // start for existing queues
            foreach (var kv in queueContainer) {
                StartWorkerForQueue(kv.Key, kv.Value, token);
            }

            // NOTE: queues created after StartProcessing will get a worker via CreateInternalQueue or SaveEvent
        }

        public void StopProcessing() {
            if (!_processingStarted) return;

            // Cleared first so that queues created during shutdown do not start new workers.
            _processingStarted = false;

            try {
                _processingCts?.Cancel();
            } catch {
                // ignore
            }

            // Worker tasks will exit when the BlockingCollection is completed or when token cancelled.
            _workers.Clear();
        }

        private void StartWorkerForQueue(string name, BlockingCollection<KeyValuePair<ConsumableMessage, List<string>>> queue, CancellationToken cancellationToken) {
            // do not start a second worker for the same queue
            lock (_workers) {
            if (_workers.ContainsKey(name)) return;
            _workers[name] = Task.Run(async () => {
                try {
                    // use GetConsumingEnumerable with cancellation token to stop on shutdown
                    foreach (var kv in queue.GetConsumingEnumerable(cancellationToken)) {
                        // handler is guaranteed non-null (we validated on StartProcessing).
                        // pass queue name as 2nd param
                        try {
                            await _handler!(kv.Key, name, kv.Value).ConfigureAwait(false);
                        } catch (Exception) {
                            // a failing message does not stop consumption of the queue
                        }
                    }
                } catch (OperationCanceledException) {
                    // expected during shutdown
                }
            }, cancellationToken);
            }
        }

        /// <summary>
        /// Because the queue map is static, disposing one instance completes and clears the queues
        /// of every other instance as well.
        /// </summary>
        public void Dispose() {
            // stop processing
            StopProcessing();

            // complete & dispose all queues
            foreach (var kv in queueContainer) {
                try {
                    kv.Value.CompleteAdding();
                } catch {
                    // ignore
                }

                kv.Value.Dispose();
            }

            queueContainer.Clear();

            _processingCts?.Dispose();
        }
    }
}
