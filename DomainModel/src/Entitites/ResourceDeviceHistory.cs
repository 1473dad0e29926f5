/*
 * Logs one operation on a resource device. Each row holds the operation type, the device, and
 * optional links to resources in the same three roles that ResourceDevice uses. The record carries
 * the soft-delete flag.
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
  [Table("ResourceDeviceHistory")]
  public class ResourceDeviceHistory : SitedEntity
  {
    public ResourceDeviceOperationType OperationType { get; set; }

    /// <summary>
    /// The three resource IDs carry only TakeoverIgnoreClone, while their navigation properties
    /// carry both clone-ignore attributes.
    /// </summary>
    [JsonIgnore]
    [TakeoverIgnoreClone]
    public Guid? ResourceId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Resource Resource { get; set; }

    [JsonIgnore]
    [TakeoverIgnoreClone]
    public Guid? SingleMissionResourceId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Resource SingleMissionResource { get; set; }

    [JsonIgnore]
    [TakeoverIgnoreClone]
    public Guid? GroupingResourceId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Resource GroupingResource { get; set; }

    /// <summary>
    /// This key is non-nullable, so every history row refers to a device, while all three resource
    /// links are optional.
    /// </summary>
    [JsonIgnore]
    public Guid ResourceDeviceId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public ResourceDevice ResourceDevice { get; set; }
  }
}
