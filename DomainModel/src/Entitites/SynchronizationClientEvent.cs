/*
 * Defines the client-side subtype of SynchronizationEvent, with a copy constructor that takes over
 * a base event's fields.
 */
namespace DomainModel.Entitites;

public class SynchronizationClientEvent : SynchronizationEvent
{
    public SynchronizationClientEvent()
    {
    }

    /// <summary>
    /// Copies nine fields, including Id. CustomClientName, Sequence and EventProcessingState are
    /// not copied, so they keep their defaults: null, 0 and Pending. Headers receives the same list
    /// reference, not a new list.
    /// </summary>
    public SynchronizationClientEvent(SynchronizationEvent synchronizationEvent)
    {
        Id = synchronizationEvent.Id;
        Contract = synchronizationEvent.Contract;
        Key = synchronizationEvent.Key;
        MissionId = synchronizationEvent.MissionId;
        CurrentSession = synchronizationEvent.CurrentSession;
        EventType = synchronizationEvent.EventType;
        Headers = synchronizationEvent.Headers;
        EventCategory = synchronizationEvent.EventCategory;
        PublishDate = synchronizationEvent.PublishDate;
    }
}
