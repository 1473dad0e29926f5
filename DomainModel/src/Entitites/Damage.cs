namespace DomainModel.Entitites;

using global::Common.Attributes;
using Attributes;
using global::Common.Entities.Interfaces;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Enums;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Represents a Damage marker in the map.
/// </summary>
/// <seealso cref="SitedEntity" />
/// <seealso cref="IMapObjectEntity" />
/// <seealso cref="IGeoLocalizableEntity" />
/// <seealso cref="IMapMarkerCustomizableEntity" />
/// <seealso cref="IExternalIdEntity" />
[Table(nameof(Damage))]
public class Damage : SitedEntity,
                      IMapObjectEntity,
                      IMapVisibleEntity,
                      IGeoLocalizableEntity,
                      IMapMarkerCustomizableEntity,
                      IExternalIdEntity
{
    /// <summary>
    /// Gets or sets the symbol name.
    /// </summary>
    public string? SymbolName { get; set; }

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
    /// Gets or sets the damage's short name.
    /// </summary>
    public string? ShortName { get; set; }

    /// <summary>
    /// Gets or sets the description of the damage.
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Gets or sets the Raid of the damage.
    /// </summary>
    [StringLength(250)]
    [TemplateIgnoreClone]
    public string? ExternalId { get; set; }

    /// <summary>
    /// Gets or sets the OrganogramArea id.
    /// </summary>
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Guid AreaId { get; set; }

    /// <summary>
    /// Gets or sets the OrganogramArea.
    /// </summary>
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public OrganogramArea? Area { get; set; }

    /// <summary>
    /// Gets or sets the symbol id.
    /// </summary>
    [JsonIgnore]
    public Guid? SymbolId { get; set; }

    /// <summary>
    /// Gets or sets the symbol.
    /// </summary>
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Symbol? Symbol { get; set; }

    /// <summary>
    /// Gets or sets the shared deletion flag.
    /// </summary>
    public DateTime? DeleteDate { get; set; }

    /// <summary>
    /// Gets or sets the history of the damage.
    /// </summary>
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public IList<DamageMarkerHistory>? DamageMarkerHistory { get; set; }

    /// <inheritdoc />
    public void SetMapPosition(GeoLocation geoLocation)
    {
        (MapLongitude, MapLatitude, MapAddress, IsVisibleOnMap) = geoLocation ?? GeoLocation.Empty;
    }
}
