/*
 * A join row that links one mobile device to one resource. Both navigations are JSON-ignored, so
 * serialized rows carry only the two ids.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites;

[Table("MobileDeviceResource")]
public class MobileDeviceResource : SitedEntity
{
    public Guid MobileDeviceId { get; set; }
    public Guid ResourceId { get; set; }

    [JsonIgnore]
    public MobileDevice Device { get; set; }
    [JsonIgnore]
    public Resource Resource { get; set; }
}
