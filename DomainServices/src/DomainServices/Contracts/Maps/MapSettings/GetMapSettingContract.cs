/*
 * Lookup key for one map setting, made of the map id and setting type.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.MapSettings;

public class GetMapSettingContract
{
    public Guid MapId { get; set; }
    public MapSettingEnum SettingType { get; set; }
}
