/*
 * Scheduler information item: an id with an optional date.
 */
using System;

namespace DomainServices.Dto.Simulation.Scheduler
{
    public class SimulationSchedulerInformationDto
    {
        public Guid Id { get; set; }
        public DateTime? Date { get; set; }
    }
}
