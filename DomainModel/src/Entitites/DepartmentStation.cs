using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common;
using Common.Attributes;
using Common.Interfaces;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    /// <summary>
    /// Department station, a hierarchical dictionary item. ParentId builds the tree and DeleteDate
    /// marks soft deletion.
    /// </summary>
    [Table("DepartmentStation")]
    [AdministrativeEntitySync]
    public class DepartmentStation : DictionaryItem, IDeletableEntity, IEntity, IAbbreviatedNamedItemEntity, IItemWithParent, IExternalIdEntity, IChangeableExternalIdEntity, IOrderedEntity
    {
        /// <summary>
        /// Zkrácený název subjektu
        /// </summary>
        [Required]
        public string Abbreviation { get; set; }

        /// <summary>
        /// Telefon
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Obec
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// PSČ
        /// </summary>
        public string PostCode { get; set; }

        /// <summary>
        /// Ulice
        /// </summary>
        public string Street { get; set; }

        /// <summary>
        /// Číslo popisné/orientační
        /// </summary>
        public string StreetNumber { get; set; }

        /// <summary>
        /// Zeměpisná šířka
        /// </summary>
        public double? MapLatitude { get; set; }

        /// <summary>
        /// Zeměpisná délka
        /// </summary>
        public double? MapLongitude { get; set; }

        /// <summary>
        /// Adresa
        /// </summary>
        public string MapAddress { get; set; }

        /// <summary>
        /// Popis
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Příznak, zda se jedná o základní subjekt
        /// </summary>
        public bool IsLeading { get; set; }

        /// <summary>
        /// Číslo
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Datum smazání
        /// </summary>
        [DeletedFlag]
        public DateTime? DeleteDate { get; set; }

        /// <summary>
        /// Pořadí
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Doba po ktroru dojde k uzavření spolupráce na misi v hodinach
        /// </summary>
        public double MissionSharingDuration { get; set; }
        /// <summary>
        /// Je původcem externí mise?
        /// Indikuje že mise je označena jako externí mise pro diagnostické účely.
        /// </summary>
        public bool ExternalMissionOwner { get; set; }
        /// <summary>
        /// Má subjekt přístup k externím misím
        /// </summary>
        public bool SharedAccessToExternalMissions { get; set; }

        #region NOT MAPPED

        /// <summary>
        /// Zkratka s názvem
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string AbbreviationName => DepartmentStationHelper.GetAbbreviationName(Abbreviation, Name);

        #endregion

        /// <summary>
        /// Self-reference: a null ParentId marks a root station, and Children is the inverse side.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("Parent")]
        public Guid? ParentId { get; set; }

        [JsonIgnore]
        public DepartmentStation Parent { get; set; }

        [JsonIgnore]
        public IList<DepartmentStation> Children { get; set; }

        [JsonIgnore]
        public IList<OrganogramAbbreviation> Sector { get; set; }

        [JsonIgnore]
        public IList<UserDepartmentStation> UserDepartmentStations { get; set; }

        [JsonIgnore]
        public IList<RoleDepartmentStation> RoleDepartmentStations { get; set; }

        [StringLength(250)]
        public string ExternalId { get; set; }

        [JsonIgnore]
        public ICollection<DepartmentStationActiveDirectoryGroup> DepartmentStationActiveDirectoryGroups { get; set; }

        public bool IsMain { get; set; }

        /// <summary>
        /// Not mapped, so it is never persisted. It only carries the flag for
        /// IChangeableExternalIdEntity within a request.
        /// </summary>
        [NotMapped]
        public bool AllowExternalIdChange { get; set; }

        public ICollection<Entities.Filter> Filters { get; set; }

        public int DepartmentRights { get; set; }

        public ICollection<DomainModel.Entitites.General.ResourceAdministrativeDepartmentStation> AdministrativeResources { get; set; }

        public ICollection<DomainModel.Entitites.General.ResourceGroupTemplateAdministrativeDepartmentStation> AdministrativeResourceGroupTemplates { get; set; }

        /// <summary>
        /// Explicit implementation forwards to the inherited Name, so the interface and the base
        /// class read and write the same column.
        /// </summary>
        string IAbbreviatedNamedItemEntity.Name { get => base.Name; set => base.Name = value; }
    }
}
