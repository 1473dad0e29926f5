/*
 * Stores police organogram details for a mission in the MissionEnforcementInformation table: free
 * text, creator name, reference number, creation and last-edit dates, and a department station.
 * MissionId is nullable, so a row may exist without a mission.
 */
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using Table = System.ComponentModel.DataAnnotations.Schema.TableAttribute;

namespace DomainModel.Entitites
{
    [@Table("MissionEnforcementInformation")]
    public class MissionEnforcementInformation : SitedEntity
    {
        public string PoliceOrganogramText { get; set; }

        public DateTime? PoliceOrganogramDate { get; set; }

        public string PoliceOrganogramCreatedUserName { get; set; }
        public string PoliceOrganogramReferenceNumber { get; set; }

        public DateTime? PoliceOrganogramLastEditDate { get; set; }

        public Guid? PoliceOrganogramDepartmentId { get; set; }

        public DepartmentStation PoliceOrganogramDepartment { get; set; }

        [ForeignKey(nameof(Mission))]
        public Guid? MissionId { get; set; }

        /// <summary>
        /// Hidden from JSON, while PoliceOrganogramDepartment above is still serialized.
        /// </summary>
        [JsonIgnore]
        public Mission Mission { get; set; }
    }
}
