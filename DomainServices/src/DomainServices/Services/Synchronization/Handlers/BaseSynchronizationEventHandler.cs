/*
 * Root of the synchronization handlers: each derived handler declares the single category it
 * accepts, and both entry points reject an event of any other category by throwing
 * SynchronizationException.
 */
using System.Threading.Tasks;

using Common.Enums.EntityEnums;

using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace DomainServices.Services.Synchronization.Handlers;

public abstract class BaseSynchronizationEventHandler : ISynchronizationEventHandler
{
    public abstract SynchronizationEventCategory EventCategory { get; }

    /// <summary>
    /// Derived handlers await this first as the category guard; on a match it does nothing further.
    /// </summary>
    public virtual Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent.EventCategory != EventCategory)
        {
            throw new SynchronizationException($"Invalid handler {nameof(MissionSynchronizationEventHandler)} for category {nameof(EventCategory)} ");
        }

        return Task.CompletedTask;
    }

    public virtual Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent.EventCategory != EventCategory)
        {
            throw new SynchronizationException($"Invalid handler {nameof(MissionSynchronizationEventHandler)} for category {nameof(EventCategory)} ");
        }

        // A matching event resolves as true unless an override returns otherwise.
        return Task.FromResult(true);
    }
}
