/*
 * Represents a device identified by MonitoringId. It can be linked to resources in three
 * independent roles, regular, single-mission and grouping, each through its own nullable foreign
 * key. Each key matches one of the three device lists on Resource.
 */
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
  [Table("ResourceDevice")]
  public class ResourceDevice : SitedEntity
  {
    [Required]
    [MaxLength(100)]
    public string MonitoringId { get; set; }

    public string OPTA { get; set; }

    [JsonIgnore]
    public Guid? ResourceId { get; set; }

    [JsonIgnore]
    public Resource Resource { get; set; }

    [JsonIgnore]
    public Guid? SingleMissionResourceId { get; set; }

    [JsonIgnore]
    public Resource SingleMissionResource { get; set; }

    [JsonIgnore]
    public Guid? GroupingResourceId { get; set; }

    [JsonIgnore]
    public Resource GroupingResource { get; set; }

    /// <summary>
    /// Declaring the one-argument constructor removes the implicit parameterless one, so this keeps
    /// parameterless construction available.
    /// </summary>
    public ResourceDevice()
    {
    }

    public ResourceDevice(string monitoringId)
    {
      // Only MonitoringId is set, and its Required and 100-character limits are not checked here.
      MonitoringId = monitoringId;
    }
  }
}
