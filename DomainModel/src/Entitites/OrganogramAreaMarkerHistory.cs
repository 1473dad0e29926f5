/*
 * Map marker record for one organization area, holding name, abbreviation, symbol, type and map
 * position under a required area key. Its position fields change only through SetMapPosition,
 * which sets coordinates, address and visibility together.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table(nameof(OrganogramAreaMarkerHistory))]
public class OrganogramAreaMarkerHistory : SitedEntity, IMapObjectEntity, IMapVisibleEntity, IGeoLocalizableEntity, IMapMarkerCustomizableEntity
{

    public string Name { get; set; }
    public string Abbreviation { get; set; }
    public bool IsVisibleOnMap { get; set; }
    public string MapLinks { get; set; }
    /// <summary>
    /// Private setters, stricter than the protected ones on OrganogramArea, so even derived types
    /// go through SetMapPosition.
    /// </summary>
    public double? MapLongitude { get; private set; }
    public double? MapLatitude { get; private set; }
    public string MapAddress { get; private set; }
    public double MarkerRotationAngle { get; set; }
    public string SymbolLabel { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public Guid? SymbolId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public Symbol Symbol { get; set; }
    public OrganogramAreaTypeEnum? Type { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    public Guid OrganogramAreaId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public OrganogramArea OrganogramArea { get; set; }

    /// <summary>
    /// A null location falls back to GeoLocation.Empty, and then all four values, visibility
    /// included, are overwritten at once.
    /// </summary>
    public void SetMapPosition(GeoLocation geoLocation)
    {
        (geoLocation ?? GeoLocation.Empty).Deconstruct(out var longitude, out var latitude, out var address, out var isVisibleOnMap);
        MapLongitude = longitude;
        MapLatitude = latitude;
        MapAddress = address;
        IsVisibleOnMap = isVisibleOnMap;
    }
}
