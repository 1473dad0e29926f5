/*
 * Fallback mission handler for the Unknown category that does no work: HandleEvent completes at
 * once and ResolveEvent reports success.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace DomainServices.Services.Synchronization.Handlers;

public class MissionEventHandlerNotFound : IMissionSynchronizationEventHandler
{
    public SynchronizationEventCategory EventCategory => SynchronizationEventCategory.Unknown;

    public Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        return Task.CompletedTask;
    }

    public Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        // Returns true, whereas the typed mission handlers return false for event types they do
        // not recognize.
        return Task.FromResult(true);
    }
}
