/*
 * Stores one setting of one user for one map as required JSON, typed by SettingType. ForeignKey
 * ties MapId and UserId to their navigations. JsonIgnore here comes from System.Text.Json, unlike
 * Newtonsoft in Map.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites.Maps;

[Table("MapUserSetting")]
public class MapUserSetting : SitedEntity
{
    [Required]
    [ForeignKey(nameof(Map))]
    public Guid MapId { get; set; }

    [JsonIgnore]
    public Map Map { get; set; }

    [Required]
    [ForeignKey(nameof(User))]
    public Guid UserId { get; set; }

    [JsonIgnore]
    public User User { get; set; }

    [Required]
    public MapUserSettingEnum SettingType { get; set; }

    [Required]
    public string JsonData { get; set; }
}
