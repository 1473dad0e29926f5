/*
 * Change event linking a mission to one organogram area identifier.
 */
namespace DomainModel.ChangeEvents
{
    public class MissionOrganogramChangedEvent : ChangeEventBase
    {
        public Guid MissionId { get; set; }
        public Guid OrganogramAreaId { get; set; }
    }
}
