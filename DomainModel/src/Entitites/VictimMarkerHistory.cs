using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    /// <summary>
    /// Snapshot of a victim's marker on the map. It repeats the victim's number, name, triage and
    /// position, so the history keeps its values after the victim changes.
    /// </summary>
    [Table("VictimMarkerHistory")]
    public class VictimMarkerHistory : SitedEntity, IMapObjectEntity, IMapVisibleEntity, IGeoLocalizableEntity, IMapMarkerCustomizableEntity
    {
        /// <summary>
        /// Prefix čísla oběti
        /// </summary>
        public string NumberPrefix { get; set; }

        /// <summary>
        /// Číslo oběti
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Jméno
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Příjmení
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Informuje o tom, zda má být bod vykreslen na mapě
        /// </summary>
        public bool IsVisibleOnMap { get; set; }

        /// <summary>
        /// Odkazy do mapy
        /// </summary>
        public string MapLinks { get; set; }

        /// <summary>
        /// Zeměpisná délka v mapě
        /// </summary>
        public double? MapLongitude { get; set; }

        /// <summary>
        /// Zeměpisná šířka v mapě
        /// </summary>
        public double? MapLatitude { get; set; }

        /// <summary>
        /// Adresa v mapě
        /// </summary>
        public string MapAddress { get; set; }

        /// <summary>
        /// Otoceni markeru ve stupnich od severu v mape
        /// </summary>
        public double MarkerRotationAngle { get; set; }

        /// <summary>
        /// Triage category at the time the snapshot was taken.
        /// </summary>
        public VictimTriageEnum TriageEnum { get; set; }

        /// <summary>
        /// ID oběti, ze které objekt vzniknul
        /// </summary>
        [TakeoverIgnoreClone]
        [JsonIgnore]
        public Guid VictimId { get; set; }

        /// <summary>
        /// Oběť, kterou reprezentuje bod v mapě
        /// </summary>
        [TakeoverIgnoreClone]
        [JsonIgnore]
        public Victim Victim { get; set; }

        /// <summary>
        /// A null location is replaced by GeoLocation.Empty, so all four map fields are always
        /// overwritten together and never left with stale values. The tuple order must match the
        /// order of GeoLocation's deconstruction.
        /// </summary>
        public void SetMapPosition(GeoLocation geoLocation)
        {
            (MapLongitude, MapLatitude, MapAddress, IsVisibleOnMap) = geoLocation ?? GeoLocation.Empty;
        }
    }
}
