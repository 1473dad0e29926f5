/*
 * Scheduled simulation event with optional start and end dates and a joker flag.
 */
using System;

namespace DomainServices.Dto.Simulation.Scheduler
{
    public class SimulationSchedulerEventDto
    {
        public Guid Id { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IsJoker { get; set; }
    }
}
