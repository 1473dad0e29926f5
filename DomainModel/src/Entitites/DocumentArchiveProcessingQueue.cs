using System;
using System.Collections.Generic;
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Enums;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites
{
  /// <summary>
  /// Queue entry for one document archive item that still has to be passed to the listed clients.
  /// </summary>
  public class DocumentArchiveProcessingQueue : SitedEntity, IEntity
  {
    public Guid DocumentArchiveId { get; set; }

    /// <summary>
    /// Client names the item is queued for.
    /// </summary>
    public List<string> Clients { get; set; }
    public string ClientsKey { get; set; }

    /// <summary>
    /// Only here for Takeover sync clone comparison. Deleted directly before sync is performed
    /// </summary>
    [DeletedFlag]
    public string ClientName { get; set; }

    public bool IsDirectory { get; set; }

    public DocumentArchiveSenderReceiverType SenderReceiverType { get; set; }
  }
}
