/*
 * Mission timer state with elapsed ticks, a started flag and the acting user; not derived from
 * ChangeEventBase.
 */
namespace DomainModel.ChangeEvents
{
    public class SimulationTimerChangedEvent
    {
        public Guid MissionId { get; set; }
        public long ElapsedTimeTicks { get; set; }
        public bool IsStarted { get; set; }
        public string UserName { get; set; }
        public Guid UserId { get; set; }
    }
}
