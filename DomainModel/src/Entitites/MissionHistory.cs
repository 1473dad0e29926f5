using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using Table = System.ComponentModel.DataAnnotations.Schema.TableAttribute;

namespace DomainModel.Entitites
{

    /// <summary>
    /// History record for one changed mission field, kept through the HistoryEntity marker.
    /// </summary>
    [@Table("MissionHistory")]
    [HistoryEntity]
    public class MissionHistory : SitedEntity
    {
        /// <summary>
        /// What mission related information was modified
        /// </summary>
        public MissionFieldEnum MissionField { get; set; }

        /// <summary>
        /// Value after modification. Human readable text encoded inside json-like property with keys '_Type' and '_Value'.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Identifier of the new value when the changed field refers to another entity; otherwise
        /// null.
        /// </summary>
        public Guid? ValueId { get; set; }

        /// <summary>
        /// Value before modification. Human readable text encoded inside json-like property with keys '_Type' and '_Value'.
        /// </summary>
        public string OldValue { get; set; }

        /// <summary>
        /// Identifier of the previous value when the changed field refers to another entity;
        /// otherwise null.
        /// </summary>
        public Guid? OldValueId { get; set; }

        public string Information { get; set; }

        /// <summary>
        /// The role is optional, while MissionId and UserId below are required for every history
        /// row.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [ForeignKey(nameof(Role))]
        public Guid? RoleId { get; set; }

        [JsonIgnore]
        public Role Role { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [ForeignKey(nameof(Mission))]
        public Guid MissionId { get; set; }

        [JsonIgnore]
        public Mission Mission { get; set; }

        /// <summary>
        /// Every history record must name the user who made the change; the key is not nullable.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [ForeignKey(nameof(User))]
        public Guid UserId { get; set; }

        [JsonIgnore]
        public User User { get; set; }
    }
}
