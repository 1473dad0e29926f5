/*
 * Scheduler message entry: an id, an optional date and whether it was sent.
 */
using System;

namespace DomainServices.Dto.Simulation.Scheduler
{
    public class SimulationSchedulerMessageDto
    {
        public Guid Id { get; set; }
        public DateTime? Date { get; set; }
        public bool IsSent { get; set; }
    }
}
