/*
 * Links a mission to an optional user with an IsMainElsMission flag. Both navigations are
 * JSON-ignored, so serialized rows carry only the ids.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
  [Table("ElsMissionTakeOverHistory")]
  public class ElsMissionTakeOverHistory : SitedEntity, IEntity
  {
    [ForeignKey(nameof(Mission))]
    public Guid MissionId { get; set; }
    [JsonIgnore]
    public Mission Mission { get; set; }

    [ForeignKey(nameof(User))]
    public Guid? UserId { get; set; }
    [JsonIgnore]
    public User User { get; set; }

    public bool IsMainElsMission { get; set; }
  }
}
