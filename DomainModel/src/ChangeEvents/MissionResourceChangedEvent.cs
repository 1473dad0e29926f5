/*
 * Change event for one mission resource, giving its mission, an optional department station and
 * its resource mission status.
 */
using Common.Enums.EntityEnums;

namespace DomainModel.ChangeEvents
{
    public class MissionResourceChangedEvent : ChangeEventBase
    {
        public Guid MissionId { get; set; }
        public Guid? DepartmentStationId { get; set; }
        public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }
        public Guid MissionResourceId { get; set; }
    }
}
