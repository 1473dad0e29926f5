/*
 * Change event giving a mission's simulation duration in whole hours.
 */
namespace DomainModel.ChangeEvents
{
    public class SimulationDurationChangeEvent : ChangeEventBase
    {
        public Guid MissionId { get; set; }
        public int MissionDurationInHours { get; set; }
    }
}
