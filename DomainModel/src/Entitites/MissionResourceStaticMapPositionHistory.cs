/*
 * Holds one saved map position of a mission resource, with a visibility flag, link text, a
 * soft-deletion date and a map reference. The coordinates and address have private setters, so
 * outside this class they change only through SetMapPosition, which writes all three at once from
 * a GeoLocation.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace DomainModel.Entitites
{
  [DeletedFlag]
  [Table("MissionResourceStaticMapPositionHistory")]
  public class MissionResourceStaticMapPositionHistory : SitedEntity, IMapVisibleEntity, IGeoLocalizableEntity, IDeletableEntity, IEntity
  {
    ///<inheritdoc/>
    public bool IsVisibleOnMap { get; set; }

    ///<inheritdoc/>
    public string MapLinks { get; set; }

    /// <inheritdoc/>
    public double? MapLongitude { get; private set; }

    /// <inheritdoc/>
    public double? MapLatitude { get; private set; }

    /// <inheritdoc/>
    public string MapAddress { get; private set; }

    /// <summary>
    /// This JsonIgnore comes from System.Text.Json, whereas the sibling entities use the
    /// Newtonsoft.Json attribute of the same name.
    /// </summary>
    [JsonIgnore]
    public Guid MapId { get; set; }

    [JsonIgnore]
    public Guid MissionResourceId { get; set; }

    public DateTime? DeleteDate { get; set; }
    public void SetMapPosition(GeoLocation geoLocation)
    {
      // A null location is replaced by GeoLocation.Empty, so the deconstruction below always has
      // an instance to read; the fourth deconstructed part is discarded.
      geoLocation = geoLocation ?? GeoLocation.Empty;
      (this.MapLongitude, this.MapLatitude, this.MapAddress, _) = geoLocation;
    }
  }
}
