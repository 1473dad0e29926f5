/*
 * Stores a fixed map-marker position for a mission resource on a given map, with a soft-delete
 * date. Coordinates, address, source and date have private setters and change only through the
 * SetMapPosition overloads, which unpack a GeoLocation and fall back to GeoLocation.Empty when it
 * is null.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Common.Enums;

namespace DomainModel.Entitites;

[Table("MissionResourceStaticMapPosition")]
public class MissionResourceStaticMapPosition : SitedEntity, IMapVisibleEntity, IMapMarkerCustomizableEntity, IGeoLocalizableEntity, IDeletableEntity
{
    #region MapMarkerPosition
    public double? MapLongitude { get; private set; }
    public double? MapLatitude { get; private set; }
    public string? MapAddress { get; private set; }
    public double MarkerRotationAngle { get; set; }
    public bool IsVisibleOnMap { get; set; }
    public string? MapLinks { get; set; }

    public ResourceDataSourceEnum MapPositionSource { get; private set; }

    public DateTime? MapPositionDate { get; private set; }

    /// <summary>
    /// Stamps date and source before the coordinates. The argument order is date then source, the
    /// reverse of MissionResource.SetMapPosition, so positional calls must not be copied between
    /// the two.
    /// </summary>
    public void SetMapPosition(GeoLocation? geoLocation, DateTime modifiedDate, ResourceDataSourceEnum mapPositionSource)
    {
        this.MapPositionDate = modifiedDate;
        this.MapPositionSource = mapPositionSource;
        (var mapLongitude, var mapLatitude, var mapAddress, _) = geoLocation ?? GeoLocation.Empty;
        MapLongitude = mapLongitude;
        MapLatitude = mapLatitude;
        MapAddress = mapAddress;
    }

    /// <summary>
    /// Updates coordinates and address only and keeps the existing MapPositionSource and
    /// MapPositionDate.
    /// </summary>
    public void SetMapPosition(GeoLocation? geoLocation)
    {
        (var mapLongitude, var mapLatitude, var mapAddress, _) = geoLocation ?? GeoLocation.Empty;
        MapLongitude = mapLongitude;
        MapLatitude = mapLatitude;
        MapAddress = mapAddress;
    }

    #endregion

    [JsonIgnore]
    public Guid MapId { get; set; }

    [JsonIgnore]
    public Guid MissionResourceId { get; set; }

    #region BaseField

    public DateTime? DeleteDate { get; set; }

    #endregion
}
