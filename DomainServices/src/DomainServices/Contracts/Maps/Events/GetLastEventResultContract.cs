/*
 * Result of a last-event lookup, holding the event type and its JSON payload.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Maps.Events;

public class GetLastEventResultContract
{
    public MapEventType EventType { get; set; }
    public string JsonData { get; set; }
}
