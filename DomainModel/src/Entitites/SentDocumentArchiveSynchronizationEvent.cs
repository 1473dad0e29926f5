/*
 * Extends a synchronization event with the document archive it belongs to.
 */
using System;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;

namespace DomainModel.Entitites;

public class SentDocumentArchiveSynchronizationEvent : SynchronizationEvent
{
    public SentDocumentArchiveSynchronizationEvent()
    {
    }

    /// <summary>
    /// Copies nine base properties from an existing event. DocumentArchiveId is not set here, so
    /// callers assign it afterwards or it keeps its default.
    /// </summary>
    public SentDocumentArchiveSynchronizationEvent(SynchronizationEvent synchronizationEvent)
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

    public Guid DocumentArchiveId { get; set; }
}
