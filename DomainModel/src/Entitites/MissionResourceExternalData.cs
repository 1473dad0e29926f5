/*
 * Holds HELS status times for a mission resource as a JSON string; this class stores the text as
 * is and does not parse it. Required makes HELSStatusTimesJson a non-nullable column.
 */
using Common.Attributes;
using global::Entitites;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using Common.Entities.Interfaces;
using Common.Enums;

namespace DomainModel.Entitites;


[Table("MissionResourceExternalData")]
public class MissionResourceExternalData : SitedEntity
{
    [Required]
    public string HELSStatusTimesJson { get; set; }

    [JsonIgnore]
    public Guid MissionResourceId { get; set; }

    [JsonIgnore]
    public MissionResource? MissionResource { get; set; }
}
