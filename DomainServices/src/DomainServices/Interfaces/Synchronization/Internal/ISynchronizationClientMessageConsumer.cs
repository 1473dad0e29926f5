/*
 * Consumes a queued message whose payload must be a BaseSynchronizationEvent, with no result,
 * unlike the master consumer's boolean.
 */
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Rabbit;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationClientMessageConsumer
{
    Task ConsumeSynchronizationMessage<T>(QueueMessage<T> message)
        where T : BaseSynchronizationEvent;
}
