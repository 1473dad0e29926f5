/*
 * Represents a mobile device with its identifiers, active flag, soft-delete date and last sync
 * time. It is linked to departments and resources through join rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites;

[Table("MobileDevice")]
public class MobileDevice : SitedEntity, IDeletableEntity, IEntity, IExternalIdEntity
{
    public string ExternalId { get; set; }

    public string Name { get; set; }

    public string Udid { get; set; }

    public string Imei { get; set; }

    public bool IsActive { get; set; }

    public DateTime? DeleteDate { get; set; }

    public DateTime? SyncTimestamp { get; set; }

    /// <summary>
    /// Both link lists are JSON-ignored, so a serialized device omits its departments and
    /// resources.
    /// </summary>
    [JsonIgnore]
    public IList<MobileDeviceDepartment> Departments { get; set; }

    [JsonIgnore]
    public IList<MobileDeviceResource> Resources { get; set; }
}
