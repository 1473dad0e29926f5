/*
 * Records one FMS status entry for a resource: the status, when it was set and its source, the
 * same three values Resource keeps as its current FMS status. The link to the resource is
 * mandatory; the links to a device, user and role are optional. A mission assignment code is
 * stored alongside.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
  [DeletedFlag]
  [Table("ResourceFMSHistory")]
  public class ResourceFMSHistory : SitedEntity
  {
    /// <summary>
    /// The status is nullable, so a row can record that no FMS status is set.
    /// </summary>
    public FMSResourceStatusEnum? FMSStatusEnum { get; set; }

    public DateTime? FMSStatusDate { get; set; }

    public ResourceDataSourceEnum FMSStatusSource { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Guid ResourceId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Resource Resource { get; set; }

    [JsonIgnore]
    public Guid? ResourceDeviceId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public ResourceDevice ResourceDevice { get; set; }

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

    public string MissionAssignmentCode { get; set; }
  }
}
