using Common.Attributes;
using global::Entitites;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using Common.Entities.Interfaces;
using Common.Enums;

namespace DomainModel.Entitites;


[Table("MissionResourceDevice")]
public class MissionResourceDevice : SitedEntity
{

    /// <summary>
    /// Required yet declared nullable in C#, so a null value is rejected only by validation or the
    /// database, not by the compiler.
    /// </summary>
    [Required]
    [MaxLength(100)] // string(100) to fix error CFFD0005: cannot add a non-nullable string column 'MonitoringId' because it contains null values.
    public string? MonitoringId { get; set; }// cihaz numarası/ Telemetry Identity    
    public string? OPTA { get; set; }

    /// <summary>
    /// Optional link: a device row may exist without a mission resource.
    /// </summary>
    [JsonIgnore]
    public Guid? MissionResourceId { get; set; }

    [JsonIgnore]
    public MissionResource? Resource { get; set; }
}
