/*
 * Stores a reusable message text with an optional message type, marked for administrative entity
 * sync.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites.Messages;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
  [AdministrativeEntitySync]
  [Table("PredefinedMessage")]
  public class PredefinedMessage : SitedEntity, IImportEntity, IEntity
  {
    /// <summary>
    /// Text is the import key; it is required and capped at 400 characters.
    /// </summary>
    [ImportKey]
    [Required]
    [MaxLength(400)]
    public string Text { get; set; }

    /// <summary>
    /// Both the type id and its navigation are JSON-ignored, so serialized messages carry only the
    /// text.
    /// </summary>
    [ForeignKey(nameof(MessageType))]
    [JsonIgnore]
    public Guid? MessageTypeId { get; set; }

    [JsonIgnore]
    public MessageType MessageType { get; set; }
  }
}
