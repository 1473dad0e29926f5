/*
 * Stores an alarm date for a mission resource together with its assignment code, in rows linked to
 * both MissionResource and Mission. AlarmDate is non-nullable here, unlike the nullable
 * MissionResource.AlarmDate, so every row carries a date.
 */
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


[DeletedFlag]
[Table("MissionResourceAlarmDateHistory")]
public class MissionResourceAlarmDateHistory : SitedEntity
{

    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public Guid MissionResourceId { get; set; }

    public DateTime AlarmDate { get; set; }

    public string? MissionAssignmentCode { get; set; }
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Guid MissionId { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public MissionResource MissionResource { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public Mission Mission { get; set; }
}
