/*
 * Defines the master-side subtype of SynchronizationEvent, with a copy constructor that takes over
 * a base event's fields.
 */
namespace DomainModel.Entitites;

public class SynchronizationMasterEvent : SynchronizationEvent
{
    public SynchronizationMasterEvent()
    {
    }

    /// <summary>
    /// Copies the same nine fields as the client subtype. Sequence keeps 0 and EventProcessingState
    /// keeps Pending, and Headers shares the source event's list instance.
    /// </summary>
    public SynchronizationMasterEvent(SynchronizationEvent synchronizationEvent)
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
