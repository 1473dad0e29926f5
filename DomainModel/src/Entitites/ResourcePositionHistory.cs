/*
 * Records one position snapshot for a resource: coordinates, address, time and data source, plus
 * the device, user and role linked to it. ShallowCopy returns a field-by-field copy for cloning.
 * EqualsEntity checks whether two snapshots carry the same information, comparing position through
 * GeoLocation and the link IDs directly.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Helpers;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    [Table("ResourcePositionHistory")]
    [DeletedFlag]
    public class ResourcePositionHistory : SitedEntity, ICloneableEntity, IEntity, IEquatableEntity<ResourcePositionHistory>
    {
        /// <summary>
        /// zemepisna delka
        /// </summary>
        public double? MapLongitude { get; set; }

        /// <summary>
        /// Zemepisna sirka
        /// </summary>
        public double? MapLatitude { get; set; }

        /// <summary>
        /// Ulicni adresa
        /// </summary>
        public string MapAddress { get; set; }

        /// <summary>
        /// Datum aktualizace pozice
        /// </summary>
        public DateTime? MapPositionDate { get; set; }

        /// <summary>
        /// Datovy zdroj pozice. Podle odpovedi na implementaci dodat pozici
        /// </summary>
        public global::Common.Enums.EntityEnums.ResourceDataSourceEnum MapPositionSource { get; set; }

        /// <summary>
        /// ResourceId is a non-nullable Guid, so every snapshot carries a resource ID, while the
        /// device, user and role IDs may be null.
        /// </summary>
        [JsonIgnore]
        public Guid ResourceId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Resource Resource { get; set; }

        /// <summary>
        /// TelematicsDevice
        /// </summary>
        [JsonIgnore]
        public Guid? ResourceDeviceId { get; set; }
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public ResourceDevice ResourceDevice { get; set; }

        /// <summary>
        /// Uživatel odkazující na hodnotu Personál, ze služby telematických dat (Avl)
        /// </summary>
        public Guid? UserId { get; set; }
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public User User { get; set; }

        /// <summary>
        /// Role odkazující na hodnotu Role, ze služby telematických dat (Avl)
        /// </summary>
        public Guid? RoleId { get; set; }
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Role Role { get; set; }

        /// <summary>
        /// MemberwiseClone copies fields as they are, so the copy shares the same Resource,
        /// ResourceDevice, User and Role objects with the original.
        /// </summary>
        public ICloneableEntity ShallowCopy()
        {
            return (ICloneableEntity)MemberwiseClone();
        }

        public bool EqualsEntity(ResourcePositionHistory other)
        {
            if (other == null)
            {
                return false;
            }

            // Position goes through GeoLocation.IsPositionDifferent rather than raw equality, so
            // whatever comparison it applies decides when two snapshots count as the same place; a
            // difference returns false before any other field is checked.
            if (new GeoLocation(MapLongitude, MapLatitude, MapAddress).IsPositionDifferent(
                    new GeoLocation(other.MapLongitude, other.MapLatitude, other.MapAddress)))
            {
                return false;
            }

            // MapPositionDate and inherited fields are not compared, so snapshots taken at
            // different times with the same position, source and links are equal.
            return MapPositionSource == other.MapPositionSource &&
                   ResourceId == other.ResourceId &&
                   ResourceDeviceId == other.ResourceDeviceId &&
                   UserId == other.UserId &&
                   RoleId == other.RoleId;
        }
    }
}
