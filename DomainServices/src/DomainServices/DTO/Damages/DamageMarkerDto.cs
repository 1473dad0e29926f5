/*
 * Map marker data for a damage, either left empty by the parameterless constructor or copied from
 * a Damage entity.
 */
using System;
using Common.JsonExt;
using DomainModel.Entitites;
using Newtonsoft.Json;

namespace DomainServices.Dto.Damages;

public class DamageMarkerDto
{
    public Guid DamageId { get; set; }
    public Guid? SymbolId { get; set; }
    public string? OrganogramAreaName { get; set; }
    public int? Count { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public string? MapAddress { get; set; }
    public double MarkerRotationAngle { get; set; }
    public bool IsVisibleOnMap { get; set; }
    /// <summary>
    /// Links is written and read through JsonStringForceConverter.
    /// </summary>
    [JsonConverter(typeof(JsonStringForceConverter))]
    public string? Links { get; set; }

    /// <summary>
    /// Leaves every property at its default.
    /// </summary>
    public DamageMarkerDto()
    {
    }

    public DamageMarkerDto(Damage d, Guid? defaultDamageSymbolId)
    {
        DamageId = d.Id;
        // Falls back to the supplied default symbol when the damage has none; both may be null.
        SymbolId = d.SymbolId ?? defaultDamageSymbolId;
        // Uses an empty string, not null, when the damage has no area.
        OrganogramAreaName = d.Area?.Name ?? "";
        Count = d.Count;
        MapLongitude = d.MapLongitude;
        MapLatitude = d.MapLatitude;
        MapAddress = d.MapAddress;
        MarkerRotationAngle = d.MarkerRotationAngle;
        IsVisibleOnMap = d.IsVisibleOnMap;
        Links = d.MapLinks;
    }
}
