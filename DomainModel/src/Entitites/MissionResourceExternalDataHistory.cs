/*
 * Stores HELSStatusTimesJson values linked to a MissionResourceExternalData row through
 * MissionResourceExternalDataId, not to the mission resource directly. Both the JSON text and the
 * link are required.
 */
using Common.Attributes;
using global::Entitites;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using Common.Entities.Interfaces;
using DomainModel.Common.Entities.Abstractions;
using Common.Enums;

namespace DomainModel.Entitites;


[DeletedFlag]
[Table("MissionResourceExternalDataHistory")]
public class MissionResourceExternalDataHistory : SitedEntity
{

    [Required]
    public string HELSStatusTimesJson { get; set; }

    [JsonIgnore]
    public Guid MissionResourceExternalDataId { get; set; }
    [JsonIgnore]
    public MissionResourceExternalData MissionResourceExternalData { get; set; }
}
