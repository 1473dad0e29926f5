/*
 * Carries the map marker data of an organogram area: position, address, rotation angle, symbol,
 * label, visibility and links. It can be created empty or built from an OrganogramArea entity,
 * whose values it copies one by one. That constructor never sets Links, which Newtonsoft.Json
 * serializes through JsonStringForceConverter.
 */
using Common.JsonExt;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Enums;
using Newtonsoft.Json;
using System;

namespace DomainServices.Dto.OrganogramAreas;

public class OrganogramAreaMarkerDto
{
    /// <summary>
    /// Leaves every property at its default, so an instance can be created first and then filled
    /// through the setters.
    /// </summary>
    public OrganogramAreaMarkerDto()
    {
    }

    /// <summary>
    /// The oa argument is dereferenced directly, so it must not be null.
    /// </summary>
    public OrganogramAreaMarkerDto(OrganogramArea oa)
    {
        OrganogramAreaId = oa.Id;
        SymbolId = oa.SymbolId;
        SymbolLabel = oa.SymbolLabel;
        Name = oa.Name;
        Abbreviation = oa.Abbreviation;
        MapLongitude = oa.MapLongitude;
        MapLatitude = oa.MapLatitude;
        MapAddress = oa.MapAddress;
        MarkerRotationAngle = oa.MarkerRotationAngle;
        // A null Symbol navigation falls back to SymbolRendererEnum.Default, so the renderer is
        // always set. SymbolId is copied separately and can still hold a value in that case.
        SymbolRendererEnum = oa.Symbol?.SymbolRenderer ?? SymbolRendererEnum.Default;
        IsVisibleOnMap = oa.IsVisibleOnMap;
    }

    public Guid OrganogramAreaId { get; set; }
    public Guid? SymbolId { get; set; }
    public string SymbolLabel { get; set; }
    public string Name { get; set; }
    public string Abbreviation { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public string MapAddress { get; set; }
    public bool IsVisibleOnMap { get; set; }
    public double MarkerRotationAngle { get; set; }
    public SymbolRendererEnum SymbolRendererEnum { get; set; }

    /// <summary>
    /// Newtonsoft.Json reads and writes this string through JsonStringForceConverter instead of its
    /// default string handling.
    /// </summary>
    [JsonConverter(typeof(JsonStringForceConverter))]
    public string Links { get; set; }
}
