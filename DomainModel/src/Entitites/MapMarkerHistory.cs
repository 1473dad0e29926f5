namespace DomainModel.Entitites;

using global::Common.Enums.EntityEnums;
using global::Common.Entities.Interfaces;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Enums;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Represents the history of a <see cref="MapMarker" />.
/// </summary>
/// <seealso cref="SitedEntity" />
/// <seealso cref="IMapObjectEntity" />
/// <seealso cref="IGeoLocalizableEntity" />
/// <seealso cref="IMapMarkerCustomizableEntity" />
[Table(nameof(MapMarkerHistory))]
public class MapMarkerHistory : SitedEntity,
                                IMapObjectEntity,
                                IMapVisibleEntity,
                                IGeoLocalizableEntity,
                                IMapMarkerCustomizableEntity
{
    /// <inheritdoc cref="MapMarker.Name" />
    public string? Name { get; set; }

    /// <inheritdoc cref="MapMarker.Color" />
    public MapColorsEnum Color { get; set; }

    /// <inheritdoc cref="MapMarker.IsVisibleOnMap" />
    public bool IsVisibleOnMap { get; set; }

    /// <inheritdoc cref="MapMarker.MapLinks" />
    public string? MapLinks { get; set; }

    /// <inheritdoc cref="MapMarker.MapLongitude" />
    public double? MapLongitude { get; private set; }

    /// <inheritdoc cref="MapMarker.MapLatitude" />
    public double? MapLatitude { get; private set; }

    /// <inheritdoc cref="MapMarker.MapAddress" />
    public string? MapAddress { get; private set; }

    /// <inheritdoc cref="MapMarker.MarkerRotationAngle" />
    public double MarkerRotationAngle { get; set; } = 0;

    /// <summary>
    /// Gets or sets the id of the associated <see cref="Entitites.MapMarker"/>.
    /// </summary>
    [JsonIgnore]
    public Guid MapMarkerId { get; set; }

    /// <summary>
    /// Gets or sets the associated <see cref="Entitites.MapMarker"/>.
    /// </summary>
    [JsonIgnore]
    public MapMarker? MapMarker { get; set; }

    /// <inheritdoc />
    public void SetMapPosition(GeoLocation geoLocation)
    {
        (MapLongitude, MapLatitude, MapAddress, IsVisibleOnMap) = geoLocation ?? GeoLocation.Empty;
    }
}
