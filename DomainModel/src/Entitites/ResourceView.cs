/*
 * Defines a named resource view that stores a collection of FMS status enum values. It implements
 * IDeletableEntity through a nullable DeleteDate and has no navigation properties.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites
{
    [Table("ResourceView")]
    [AdministrativeEntitySync]
    public class ResourceView : SitedEntity, IEntity, IDeletableEntity
    {
        /// <summary>
        /// Nazev zdroje
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Collection of FMS statuses
        /// </summary>
        public ICollection<FMSResourceStatusEnum> FMSStatuses { get; set; }

        public DateTime? DeleteDate { get; set; }
    }
}
