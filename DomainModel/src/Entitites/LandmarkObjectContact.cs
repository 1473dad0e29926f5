/*
 * Stores one contact that belongs to a single landmark object. It holds name parts, contact type,
 * optional title, function, notes, an optional document archive file and its category, and a
 * soft-delete date. Its entries and incident persons hang off it as collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
  /// <summary>
  /// Marks the entity for loggable history under the Contact kind.
  /// </summary>
  [Table("LandmarkObjectContact")]
  [LoggableHistoryEntity(LoggableHistoryEntityEnum.Contact)]
  public class LandmarkObjectContact : SitedEntity, IDeletableEntity, IEntity
  {
    /// <summary>
    /// Limits are 100 for FirstName, 200 for LastName and 500 for Name, so a first and last name
    /// joined by a space (at most 301) still fit in Name.
    /// </summary>
    [MaxLength(100)]
    public string FirstName { get; set; }

    [MaxLength(200)]
    public string LastName { get; set; }

    [MaxLength(500)]
    public string Name { get; set; }

    public LandmarkObjectContactTypeEnum ContactType { get; set; }

    public LandmarkObjectContactTitleEnum? Title { get; set; }

    [MaxLength(200)]
    public string Function { get; set; }

    public string Notes { get; set; }

    public DateTime? DeleteDate { get; set; }

    /// <summary>
    /// LandmarkObjectId is non-nullable, so every contact must belong to a landmark object.
    /// </summary>
    [ForeignKey(nameof(LandmarkObject))]
    public Guid LandmarkObjectId { get; set; }

    [JsonIgnore]
    public LandmarkObject LandmarkObject { get; set; }


    /// <summary>
    /// The file id has no foreign key or navigation in this class.
    /// </summary>
    public Guid? DocumentArchiveFileId { get; set; }

    public FileCategoryEnum? DocumentArchiveFileCategory { get; set; }

    [JsonIgnore]
    public ICollection<LandmarkObjectContactEntry> LandmarkObjectContactEntries { get; set; }

    [JsonIgnore]
    public ICollection<LandmarkObjectContactIncidentPerson> LandmarkObjectContactIncidentPersons { get; set; }
  }
}
