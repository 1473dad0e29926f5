/*
 * Master consumer for queued messages whose payload must be a BaseSynchronizationEvent; it returns
 * a boolean outcome, unlike the client consumer.
 */
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Rabbit;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationMasterMessageConsumer
{
    Task<bool> ConsumeSynchronizationMessage<T>(QueueMessage<T> message)
        where T : BaseSynchronizationEvent;
}
