using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{

    /// <summary>
    /// History snapshot of a resource. Each row repeats the resource's descriptive fields and links
    /// back to it through ResourceId. Rows are soft-deleted through DeleteDate.
    /// </summary>
    [Table("ResourceHistory")]
    [DeletedFlag]
    public class ResourceHistory : SitedEntity, IDeletableEntity, IEntity, IEquatableEntity<ResourceHistory>
    {
        public DateTime? DeleteDate { get; set; }

        /// <summary>
        /// Nazev zdroje
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Zkratka zdroje
        /// </summary>
        [MaxLength(450)]
        public string Abbreviation { get; set; }

        /// <summary>
        /// Typ služby zdroje
        /// </summary>
        public global::Common.Enums.EntityEnums.ResourceServicesEnum ServiceType { get; set; }


        /// <summary>
        /// ID Typu zdroje
        /// </summary>
        [JsonIgnore]
        public Guid? ResourceTypeId { get; set; }

        /// <summary>
        /// Navigations are left out of JSON and of both clone kinds; only the matching id travels
        /// with the entity.
        /// </summary>
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public ResourceType ResourceType { get; set; }

        /// <summary>
        /// Dodatečné informace (např. spz, ...)
        /// </summary>
        public string Information { get; set; }

        /// <summary>
        /// Email zdroje
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Telefon zdroje
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Mobilní telefon zdroje
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// Registrační značka
        /// </summary>
        public string LicensePlate { get; set; }


        // V tomto sloupci je uchován název odpovídající kategorie dle ZZS nastavení
        public string Station { get; set; }

        /// <summary>
        /// Odkaz na správní obvod, pod který zdroj spadá
        /// </summary>
        [JsonIgnore]
        public Guid? DepartmentId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public DepartmentStation Department { get; set; }

        /// <summary>
        /// Slouží k odkazu na kraj, do kterého náleží danný zdroj
        /// </summary>
        [JsonIgnore]
        public Guid? DistrictId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public District District { get; set; }

        /// <summary>
        /// Slouží k odkazu na to, zda je zdroj jednorázový a nebude zobrazovaný v seznamu v PLZS ikdyž k tomu nemá odkazovou entitu
        /// </summary>
        public bool IsSingleMissionResource { get; set; }

        /// <summary>
        /// Indikuje zda je zdroj aktivní (v provozu). By default = false
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Určuje zda je prostředek je ve prospěch dané organizace (složky)
        /// </summary>
        public bool IsOwnResource { get; set; }

        /// <summary>
        /// True když jde o cizí zdroj
        /// </summary>
        public bool IsExternal { get; set; }

        /// <summary>
        /// ID cizího zdroje, v případě že jde o cizí zdroj
        /// </summary>
        public string ExternalId { get; set; }

        /// <summary>
        /// String RadioCall
        /// </summary>
        public string RadioCall { get; set; }

        /// <summary>
        /// ID RadioChannelId
        /// </summary>
        [JsonIgnore]
        public Guid? RadioChannelId { get; set; }

        [JsonIgnore]
        public RadioChannel RadioChannel { get; set; }

        /// <summary>
        /// Indikuje jaký je nomální počet velitelů skupiny. By default = 0
        /// </summary>
        public int NominalGroupLeaderCount { get; set; }

        /// <summary>
        /// Indikuje jaký je nomální počet členu posádky. By default = 0
        /// </summary>
        public int NominalStaffCount { get; set; }

        /// <summary>
        /// Indikuje jaký je nomální počet velitelů prostředku. By default = 0
        /// </summary>
        public int NominalResourceLeaderCount { get; set; }

        /// <summary>
        /// Indikuje jaký je nomální počet dýchajících. By default = 0
        /// </summary>
        public int NominalScbaCount { get; set; }

        /// <summary>
        /// SymbolBrush
        /// </summary>
        public string SymbolBrush { get; set; }

        [JsonIgnore]
        public Guid? SymbolId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Symbol Symbol { get; set; }

        public string SymbolLabel { get; set; }

        /// <summary>
        /// Indikuje zda je Resource seskupujícím zdrojem
        /// </summary>
        public bool IsGroupingResource { get; set; }

        [JsonIgnore]
        public Guid? GroupingResourceId { get; set; }

        [JsonIgnore]
        public Resource GroupingResource { get; set; }

        /// <summary>
        /// Indikuje zda je Resource vedoucím-seskupením zdrojů
        /// </summary>
        public bool IsGroupLeadingResource { get; set; }


        /// <summary>
        /// Excluded from takeover cloning, so a cloned history row keeps no link to the source
        /// resource until one is assigned.
        /// </summary>
        [JsonIgnore]
        [TakeoverIgnoreClone]
        public Guid? ResourceId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Resource Resource { get; set; }

        /// <summary>
        /// The user and role ids are stored without [JsonIgnore], so they stay in the serialized
        /// form while their navigations do not.
        /// </summary>
        public Guid? UserId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public User User { get; set; }

        public Guid? RoleId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Role Role { get; set; }

        /// <summary>
        /// Compares scalar values and foreign-key ids only; navigation properties and the inherited
        /// base members are not part of the check. Strings use ordinal equality, so null and an
        /// empty string count as different.
        /// </summary>
        public bool EqualsEntity(ResourceHistory other)
        {
            // A null argument is never equal, so callers can pass an unresolved record without a
            // prior null check.
            if (other == null)
            {
                return false;
            }

            // DeleteDate is included, so a soft-deleted record never matches its live counterpart
            // with otherwise identical values.
            return DeleteDate == other.DeleteDate &&
                   Name == other.Name &&
                   Abbreviation == other.Abbreviation &&
                   ServiceType == other.ServiceType &&
                   ResourceTypeId == other.ResourceTypeId &&
                   Information == other.Information &&
                   Email == other.Email &&
                   Phone == other.Phone &&
                   Mobile == other.Mobile &&
                   LicensePlate == other.LicensePlate &&
                   Station == other.Station &&
                   DepartmentId == other.DepartmentId &&
                   DistrictId == other.DistrictId &&
                   IsSingleMissionResource == other.IsSingleMissionResource &&
                   IsActive == other.IsActive &&
                   IsOwnResource == other.IsOwnResource &&
                   IsExternal == other.IsExternal &&
                   ExternalId == other.ExternalId &&
                   RadioCall == other.RadioCall &&
                   RadioChannelId == other.RadioChannelId &&
                   NominalGroupLeaderCount == other.NominalGroupLeaderCount &&
                   NominalStaffCount == other.NominalStaffCount &&
                   NominalResourceLeaderCount == other.NominalResourceLeaderCount &&
                   NominalScbaCount == other.NominalScbaCount &&
                   SymbolBrush == other.SymbolBrush &&
                   SymbolId == other.SymbolId &&
                   SymbolLabel == other.SymbolLabel &&
                   IsGroupingResource == other.IsGroupingResource &&
                   GroupingResourceId == other.GroupingResourceId &&
                   IsGroupLeadingResource == other.IsGroupLeadingResource &&
                   ResourceId == other.ResourceId &&
                   UserId == other.UserId &&
                   RoleId == other.RoleId;
        }
    }
}
