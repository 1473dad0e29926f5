/*
 * Mobile device record that adds identifiers, an active flag, an optional sync time and lists of
 * linked resource and department-station Guids to the inherited Id.
 */
using MiviZo.RestApi.Contracts.Base;
using System;
using System.Collections.Generic;

namespace MiviZo.RestApi.Contracts.Dictionary;

public class MobileDeviceRestApiContract : BaseRestApiContract
{
    public string? Name { get; set; }

    public string? Udid { get; set; }

    public string? Imei { get; set; }

    public bool IsActive { get; set; }

    public DateTime? SyncTimestamp { get; set; }

    public List<Guid>? ResourceIds { get; set; }

    public List<Guid>? DepartmentStationIds { get; set; }
}
