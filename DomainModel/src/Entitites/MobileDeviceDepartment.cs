/*
 * A join row that links one mobile device to one department station.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table("MobileDeviceDepartment")]
public class MobileDeviceDepartment : SitedEntity
{
    public Guid MobileDeviceId { get; set; }
    public Guid DepartmentStationId { get; set; }

    /// <summary>
    /// This JsonIgnore comes from System.Text.Json, so it hides the navigations only from that
    /// serializer.
    /// </summary>
    [JsonIgnore]
    public MobileDevice Device { get; set; }
    [JsonIgnore]
    public DepartmentStation DepartmentStation { get; set; }
}
