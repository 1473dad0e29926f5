using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    /// <summary>
    /// Objekt representujici historii zmeny oběti
    /// </summary>
    [Table("VictimHistory")]
    [HistoryEntity]
    public class VictimHistory : SitedEntity
    {
        /// <summary>
        /// Pole oběti, jehož hodnota byla aktualizována
        /// </summary>
        public VictimFieldEnum VictimField { get; set; }

        /// <summary>
        /// Aktualizovaná hodnota
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Aktualizovaná hodnota - ID ciselnikove polozky
        /// </summary>
        public Guid? ValueId { get; set; }

        /// <summary>
        /// ID oběti, jejíž hodnota byla aktualizována
        /// </summary>
        [TakeoverIgnoreClone]
        [JsonIgnore]
        [ForeignKey("Victim")]
        public Guid VictimId { get; set; }

        /// <summary>
        /// Oběť, jejíž hodnota byla aktualizována
        /// </summary>
        [TakeoverIgnoreClone]
        [JsonIgnore]
        public Victim Victim { get; set; }

        /// <summary>
        /// ID uživatele, který provedl aktualizaci
        /// </summary>
        [ForeignKey("User")]
        public Guid UserId { get; set; }

        /// <summary>
        /// Uživatel, který provedl aktualizaci
        /// </summary>
        [TakeoverIgnoreClone]
        [JsonIgnore]
        public User User { get; set; }

        /// <summary>
        /// Stara aktualizovaná hodnota
        /// </summary>
        public string OldValue { get; set; }

        /// <summary>
        /// Stara aktualizovaná hodnota - ID ciselnikove polozky
        /// </summary>
        public Guid? OldValueId { get; set; }

        /// <summary>
        /// User-readable changes in structured format (e.g. "Pole: X, Původní hodnota: "Y", Nová hodnota: "Z"")
        /// </summary>
        public string Information { get; set; }

        /// <summary>
        /// ID uživatelské role ve chvíli provedení aktualizace
        /// </summary>
        [ForeignKey("Role")]
        public Guid? RoleId { get; set; }

        /// <summary>
        /// Uživatelská role ve chvíli provedení aktualizace
        /// </summary>
        [JsonIgnore]
        public Role Role { get; set; }
    }
}
