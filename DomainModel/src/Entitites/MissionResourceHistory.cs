/*
 * Records one field change of a mission resource: which field, the new and old value as text or as
 * an id, optional information, and the user and optional role behind it. Each ForeignKey names the
 * navigation its id belongs to, so UserId and MissionResourceId are required links while RoleId
 * may be null.
 */
using Common.Attributes;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using System;
using DomainModel.Common.Entities.Abstractions;
using Common.Entities.Interfaces;
using Common.Enums;

namespace DomainModel.Entitites;

[HistoryEntity]
[Table("MissionResourceHistoryV2")]
public class MissionResourceHistory : SitedEntity
{
    public MissionResourceFieldEnum MissionResourceField { get; set; }

    public string? Value { get; set; }
    public Guid? ValueId { get; set; }
    public string? OldValue { get; set; }
    public Guid? OldValueId { get; set; }
    public string? Information { get; set; }

    [ForeignKey(nameof(Role))]
    public Guid? RoleId { get; set; }
    [JsonIgnore]
    public Role? Role { get; set; }

    [ForeignKey(nameof(MissionResource))]
    public Guid MissionResourceId { get; set; }
    [JsonIgnore]
    public MissionResource MissionResource { get; set; }

    [ForeignKey(nameof(User))]
    public Guid UserId { get; set; }
    [JsonIgnore]
    public User User { get; set; }
}
