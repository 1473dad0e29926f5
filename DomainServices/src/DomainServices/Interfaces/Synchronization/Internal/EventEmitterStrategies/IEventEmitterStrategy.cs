/*
 * Strategy for sending synchronization events to a named exchange with header strings, either one
 * event or a list.
 */
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.EventEmitterStrategies;

public interface IEventEmitterStrategy
{
    Task<bool> EmitEvent(BaseSynchronizationEvent currentEvent, string exchangeName, List<string> headers);
    /// <summary>
    /// One bool covers the whole batch, not each event.
    /// </summary>
    Task<bool> EmitEvents(List<BaseSynchronizationEvent> events, string exchangeName, List<string> headers);
}
