namespace DomainModel.Entitites;

using global::Common.Attributes;
using global::Common.Enums.EntityEnums;
using global::Common.Entities.Interfaces;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Enums;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Represents a map marker in the map.
/// </summary>
/// <seealso cref="SitedEntity" />
/// <seealso cref="IDeletableEntity" />
/// <seealso cref="IGeoLocalizableEntity" />
/// <seealso cref="IMapMarkerCustomizableEntity" />
[Table(nameof(MapMarker))]
public class MapMarker : SitedEntity,
                         IDeletableEntity,
                         IMapObjectEntity,
                         IMapVisibleEntity,
                         IGeoLocalizableEntity,
                         IMapMarkerCustomizableEntity
{
    /// <inheritdoc />
    public string? Name { get; set; }

    /// <inheritdoc />
    public bool IsVisibleOnMap { get; set; }

    /// <summary>
    /// Gets or sets custom links for the map marker in JSON format.
    /// </summary>
    public string? MapLinks { get; set; }

    /// <inheritdoc />
    public double? MapLongitude { get; private set; }

    /// <inheritdoc />
    public double? MapLatitude { get; private set; }

    /// <inheritdoc />
    public MapColorsEnum Color { get; set; }

    /// <inheritdoc />
    public string? MapAddress { get; private set; }

    /// <inheritdoc />
    public double MarkerRotationAngle { get; set; } = 0;

    /// <inheritdoc />
    [DeletedFlagAttribute]
    public DateTime? DeleteDate { get; set; }

    /// <summary>
    /// Gets or sets the id of the mission it references.
    /// </summary>
    [JsonIgnore]
    public Guid? MissionId { get; set; }

    /// <summary>
    /// Gets or sets the mission it references.
    /// </summary>
    [JsonIgnore]
    public Mission? Mission { get; set; }

    /// <summary>
    /// Gets or sets the history of the marker.
    /// </summary>
    [JsonIgnore]
    public IList<MapMarkerHistory>? MapMarkerHistory { get; set; }

    /// <inheritdoc />
    public void SetMapPosition(GeoLocation geoLocation)
    {
        (MapLongitude, MapLatitude, MapAddress, IsVisibleOnMap) = geoLocation ?? GeoLocation.Empty;
    }
}
