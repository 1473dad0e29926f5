/*
 * One map setting, holding the map id, setting type and its JSON payload.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.MapSettings;

public class MapSettingContract
{
    public Guid MapId { get; set; }
    public MapSettingEnum SettingType { get; set; }
    public string JsonData { get; set; }
}
