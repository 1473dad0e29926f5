/*
 * Keeps named queues of messages, each paired with its header list, held in BlockingCollection
 * instances. Queues are created, filled, read and removed by name. A processing loop is started
 * and stopped separately and passes each stored pair to a handler. BlockingCollection is
 * thread-safe, so producers and the processing loop can use one queue concurrently.
 */
using System.Collections.Concurrent;
using DomainServices.Contracts.Synchronization.Rabbit;

namespace DomainServices.Interfaces.Synchronization.Internal.Events;

public interface IEventInternalQueueStorage
{
    Task CreateInternalQueue(string name);

    void StopProcessing();

    /// <summary>
    /// The handler receives a message, a string and a header list, the same shape SaveEvent stores.
    /// The token defaults to none.
    /// </summary>
    void StartProcessing(Func<ConsumableMessage, string, List<string>, Task> handler, CancellationToken cancellationToken = default);

    Task<BlockingCollection<KeyValuePair<ConsumableMessage, List<string>>>> GetInternalQueue(string name);

    /// <summary>
    /// Stores the message together with its headers under the named queue.
    /// </summary>
    Task SaveEvent(string name, ConsumableMessage baseSynchronizationEvent, List<string> headers);

    Task RemoveInternalQueue(string name);
}
