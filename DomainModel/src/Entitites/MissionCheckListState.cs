using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using Table = System.ComponentModel.DataAnnotations.Schema.TableAttribute;

namespace DomainModel.Entitites
{
    /// <summary>
    /// Checklist main theme on mission page
    /// This name is a bit confusing.
    /// This c# class models the MissionCheckListState table which constains mission checlists
    /// </summary>
    [@Table("MissionChecklistState")]
    public class MissionCheckListState : SitedEntity
    {
        /// <summary>
        /// Primary key of this mission-specific checklist row.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Checklist identificator
        /// </summary>
        public Guid? ChecklistId { get; set; }

        /// <summary>
        /// Name of the checklist
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Description of checklist
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Keyword related to the mission's state
        /// </summary>

        public string MissionKeywords { get; set; }

        /// <summary>
        /// List of the checklist items
        /// </summary>
        public List<MissionChecklistItem> Items { get; set; }

        /// <summary>
        /// Every checklist belongs to exactly one mission; this key is not nullable.
        /// </summary>
        public Guid MissionId { get; set; }

        [JsonIgnore]
        public Mission Mission { get; set; }

        /// <summary>
        /// Optional; null means the checklist is not bound to a department station.
        /// </summary>
        public Guid? DepartmentStationId { get; set; }

        [JsonIgnore]
        public DepartmentStation DepartmentStation { get; set; }

        /// <summary>
        /// Not serialized, so role assignments are lost when the checklist is sent as JSON.
        /// </summary>
        [JsonIgnore]
        public List<Role> Roles { get; set; }
    }
}
