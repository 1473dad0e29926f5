/*
 * Stores one snapshot of a mission resource's mission status and working status, each with its own
 * timestamp, along with a planned arrival time, an organogram area assignment with a leading flag,
 * and the user and role involved. ShallowCopy duplicates a record and EqualsEntity compares two
 * records by value. The navigation properties and the OrganogramAreaId and MissionResourceId keys
 * carry JSON-ignore and both clone-ignore attributes, but UserId and RoleId carry none and stay
 * serialized.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[DeletedFlag]
[Table("MissionResourceStatusHistory")]
public class MissionResourceStatusHistory : SitedEntity, ICloneableEntity
                                                       , IEquatableEntity<MissionResourceStatusHistory>
{
  public ResourceMissionStatusEnum ResourceMissionStatusEnum { get; set; }
  public DateTime? ResourceMissionStatusEnumDate { get; set; }

  public ResourceWorkingStatusEnum ResourceWorkingStatusEnum { get; set; }
  public DateTime? ResourceWorkingStatusEnumDate { get; set; }

  public TimeSpan? PlannedArrivalTime { get; set; }

  [JsonIgnore]
  [TemplateIgnoreClone]
  [TakeoverIgnoreClone]
  public Guid? OrganogramAreaId { get; set; }

  [JsonIgnore]
  [TemplateIgnoreClone]
  [TakeoverIgnoreClone]
  public OrganogramArea OrganogramArea { get; set; }

  public bool IsOrganogramAreaLeadingResource { get; set; }

  [JsonIgnore]
  [TemplateIgnoreClone]
  [TakeoverIgnoreClone]
  public Guid MissionResourceId { get; set; }

  [JsonIgnore]
  [TemplateIgnoreClone]
  [TakeoverIgnoreClone]
  public MissionResource MissionResource { get; set; }

  public Guid? UserId { get; set; }

  [JsonIgnore]
  [TemplateIgnoreClone]
  [TakeoverIgnoreClone]
  public User User { get; set; }

  public Guid? RoleId { get; set; }

  [JsonIgnore]
  [TemplateIgnoreClone]
  [TakeoverIgnoreClone]
  public Role Role { get; set; }

  /// <summary>
  /// MemberwiseClone copies every field as it is, so the copy shares the same OrganogramArea,
  /// MissionResource, User and Role objects as the original, and the clone-ignore attributes play
  /// no part here.
  /// </summary>
  public ICloneableEntity ShallowCopy()
    => (ICloneableEntity)this.MemberwiseClone();

  /// <summary>
  /// Only the ten listed values are compared; navigation objects and anything inherited from
  /// SitedEntity are left out. Nullable fields use lifted ==, so two null dates count as equal,
  /// while a null date against a set date does not.
  /// </summary>
  public bool EqualsEntity(MissionResourceStatusHistory other)
  {
    if (other is null)
    {
      // A null argument gives false instead of throwing.
      return false;
    }

    return ResourceMissionStatusEnum == other.ResourceMissionStatusEnum &&
            ResourceMissionStatusEnumDate == other.ResourceMissionStatusEnumDate &&
            ResourceWorkingStatusEnum == other.ResourceWorkingStatusEnum &&
            ResourceWorkingStatusEnumDate == other.ResourceWorkingStatusEnumDate &&
            PlannedArrivalTime == other.PlannedArrivalTime &&
            OrganogramAreaId == other.OrganogramAreaId &&
            IsOrganogramAreaLeadingResource == other.IsOrganogramAreaLeadingResource &&
            MissionResourceId == other.MissionResourceId &&
            UserId == other.UserId &&
            RoleId == other.RoleId;
  }
}
