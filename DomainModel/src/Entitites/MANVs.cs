using System;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites
{
  /// <summary>
  /// Record that can be linked to a mission and matched by ExternalId.
  /// </summary>
  [Table("MANVs")]
  public class MANVs : IEntity, IExternalIdEntity
  {
    public Guid Id { get; set; }

    public string MANVDescription { get; set; }

    /// <summary>
    /// Identifier from the external source, used for matching through IExternalIdEntity.
    /// </summary>
    public string ExternalId { get; set; }

    public string MANV_Einsatznummer { get; set; }

    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }

    /// <summary>
    /// Null when no start time is known.
    /// </summary>
    public DateTime? StartDate { get; set; }

    /// <summary>
    /// Null when the record is not linked to a mission.
    /// </summary>
    public Guid? MissionId { get; set; }

    /// <summary>
    /// It holds the title received within the segment. It can be also null.
    /// </summary>
    public string Title { get; set; }
  }
}
