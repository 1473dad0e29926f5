/*
 * Holds one timestamped target position, given as longitude and latitude, for a mission resource.
 * The record carries the soft-delete flag and is linked through MissionResourceId.
 */
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
  [DeletedFlag]
  [Table("MissionResourceTargetPositionHistory")]
  public class MissionResourceTargetPositionHistory : SitedEntity
  {
    /// <summary>
    /// With a private setter, code outside this class cannot assign the target coordinates
    /// directly.
    /// </summary>
    public double? TargetMapLongitude { get; private set; }

    public double? TargetMapLatitude { get; private set; }

    public DateTime? TargetMapPositionDate { get; set; }

    [JsonIgnore]
    public Guid MissionResourceId { get; set; }

    [JsonIgnore]
    public MissionResource MissionResource { get; set; }
  }
}
