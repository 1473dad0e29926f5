/*
 * Change event pairing a mission identifier with one damage identifier.
 */
namespace DomainModel.ChangeEvents
{
    public class MissionDamageChangedEvent : ChangeEventBase
    {
        public Guid MissionId { get; set; }
        public Guid DamageId { get; set; }
    }
}
