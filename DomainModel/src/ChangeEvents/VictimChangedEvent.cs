/*
 * Change event listing the affected victim identifiers within one mission.
 */
namespace DomainModel.ChangeEvents
{
    public class VictimChangedEvent : ChangeEventBase
    {
        public Guid MissionId { get; set; }
        public List<Guid> VictimIds { get; set; }
    }
}
