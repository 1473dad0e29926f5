/*
 * Declares a handler bound to one SynchronizationEventCategory. HandleEvent returns no result,
 * while ResolveEvent returns a boolean for the same event type.
 */
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Handlers;

public interface ISynchronizationEventHandler
{
    SynchronizationEventCategory EventCategory { get; }

    Task HandleEvent(BaseSynchronizationEvent currentEvent);

    Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent);
}
