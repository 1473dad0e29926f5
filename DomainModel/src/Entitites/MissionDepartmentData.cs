/*
 * Records a briefing alarm date for a required mission and an optional department station. Unlike
 * the other entities here, it has no Table attribute.
 */
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    public class MissionDepartmentData : SitedEntity
    {
        public DateTime? BriefingAlarmDate { get; set; }
        public Guid MissionId { get; set; }
        public Mission Mission { get; set; }
        public Guid? DepartmentStationId { get; set; }
        public DepartmentStation DepartmentStation { get; set; }
    }
}
