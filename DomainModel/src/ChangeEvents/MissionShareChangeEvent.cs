/*
 * Change event grouping share-status changes for a single mission.
 */
namespace DomainModel.ChangeEvents
{
    public class MissionShareChangeEvent : ChangeEventBase
    {
        public Guid MissionId { get; set; }
        public List<MissionDepartmentShareChange> Changes { get; set; }
    }
}
