/*
 * Contract for handling one incoming synchronization event; no result is returned.
 */
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.Events;

public interface IEventConsumer
{
    Task ConsumeEvent(BaseSynchronizationEvent synchronizationEvent);
}
