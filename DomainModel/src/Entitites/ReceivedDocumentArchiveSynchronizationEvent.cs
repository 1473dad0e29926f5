/*
 * Stores one received byte chunk of a file, keyed by FileId with an Order number.
 */
using System;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites;

public class ReceivedDocumentArchiveSynchronizationEvent : SitedEntity
{
    public byte[] Chunk { get; set; }
    public Guid FileId { get; set; }
    public int Order { get; set; }
}
