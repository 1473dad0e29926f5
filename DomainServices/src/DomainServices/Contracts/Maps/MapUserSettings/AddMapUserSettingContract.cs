/*
 * Input for adding a per-user map setting, with the map, the setting type and a JSON payload.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.MapUserSettings;

public class AddMapUserSettingContract
{
    public Guid MapId { get; set; }
    public MapUserSettingEnum SettingType { get; set; }
    public string JsonData { get; set; }
}
