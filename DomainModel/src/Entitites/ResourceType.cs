using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    /// <summary>
    /// Resource type dictionary entry. Imports match existing rows on the pair (Type, ServiceType),
    /// which are key positions 0 and 1 of the XI_ResourceType import key. Both fields are required.
    /// </summary>
    [Table("ResourceType")]
    [AdministrativeEntitySync]
    public class ResourceType : SitedEntity, IImportEntity, IEntity, IDeletableEntity, IExternalIdEntity
    {
        /// <summary>
        /// Typ jednotky
        /// </summary>
        [ImportKey("XI_ResourceType", 0)]
        [MaxLength(400)]
        [Required]
        public string Type { get; set; }

        /// <summary>
        /// Popis
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Počet požadovaných členů skupin
        /// </summary>
        public int RequiredResourceLeaderCount { get; set; }

        /// <summary>
        /// Počet požadovaných členů posádek
        /// </summary>
        public int RequiredGroupLeaderCount { get; set; }

        /// <summary>
        /// Počet požadovaných členů jednotek
        /// </summary>
        public int RequiredStaffCount { get; set; }

        /// <summary>
        /// Typ služby jednotky
        /// </summary>
        [ImportKey("XI_ResourceType", 1)]
        [Required]
        public ResourceServicesEnum ServiceType { get; set; }

        /// <summary>
        /// Klič symbolu jednotky pro mapu
        /// </summary>
        public string SymbolKey { get; set; }

        /// <summary>
        /// Popisek symbolu jednotky pro mapu
        /// </summary>
        public string SymbolLabel { get; set; }

        /// <summary>
        /// Barva pozadí symbolu jednotky pro mapu
        /// </summary>
        public string SymbolBrush { get; set; }

        /// <summary>
        /// Skupina symbolu jednotky pro mapu
        /// </summary>
        public string SymbolGroup { get; set; }

        /// <summary>
        /// Datum smazání
        /// </summary>
        [DeletedFlag]
        public DateTime? DeleteDate { get; set; }

        /// <summary>
        /// The explicit ForeignKey binds this id to the Symbol navigation. Both are left out of
        /// JSON.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("Symbol")]
        public Guid? SymbolId { get; set; }

        [JsonIgnore]
        public Symbol Symbol { get; set; }

        /// <summary>
        /// Externí ID
        /// </summary>
        [StringLength(250)]
        public string ExternalId { get; set; }

        /// <summary>
        /// Role-to-type links, left out of JSON to avoid serializing the role graph.
        /// </summary>
        [JsonIgnore]
        public IList<RoleResourceType> RoleResourceTypes { get; set; }
    }
}
