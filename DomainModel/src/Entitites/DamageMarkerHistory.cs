namespace DomainModel.Entitites;

using global::Common.Entities.Interfaces;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Enums;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Represents a dammge marker history in the map.
/// </summary>
/// <seealso cref="SitedEntity" />
/// <seealso cref="IMapObjectEntity" />
/// <seealso cref="IGeoLocalizableEntity" />
/// <seealso cref="IMapMarkerCustomizableEntity" />
[Table(nameof(DamageMarkerHistory))]
public class DamageMarkerHistory : SitedEntity,
                                   IMapObjectEntity,
                                   IMapVisibleEntity,
                                   IGeoLocalizableEntity,
                                   IMapMarkerCustomizableEntity
{
    /// <summary>
    /// Gets or sets the organogram area name.
    /// </summary>
    public string? OrganogramAreaName { get; set; }

    /// <summary>
    /// Gets or sets the count of the damages with the same RaId.
    /// </summary>
    public int? Count { get; set; }

    /// <inheritdoc />
    public bool IsVisibleOnMap { get; set; }

    /// <summary>
    /// Gets or sets custom links for the associated <see cref="MapMarker"/> in JSON format.
    /// </summary>
    public string? MapLinks { get; set; }

    /// <inheritdoc />
    public double? MapLongitude { get; private set; }

    /// <inheritdoc />
    public double? MapLatitude { get; private set; }

    /// <inheritdoc />
    public string? MapAddress { get; private set; }

    /// <inheritdoc />
    public double MarkerRotationAngle { get; set; }

    /// <summary>
    /// Gets or sets the symbol id.
    /// </summary>
    [JsonIgnore]
    public Guid? SymbolId { get; set; }

    /// <summary>
    /// Gets or sets the symbol.
    /// </summary>
    [JsonIgnore]
    public Symbol? Symbol { get; set; }

    /// <summary>
    /// Gets or sets the damage id.
    /// </summary>
    [JsonIgnore]
    public Guid DamageId { get; set; }

    /// <summary>
    /// Gets or sets the damage.
    /// </summary>
    [JsonIgnore]
    public Damage? Damage { get; set; }

    /// <inheritdoc />
    public void SetMapPosition(GeoLocation geoLocation)
    {
        (MapLongitude, MapLatitude, MapAddress, IsVisibleOnMap) = geoLocation ?? GeoLocation.Empty;
    }
}
