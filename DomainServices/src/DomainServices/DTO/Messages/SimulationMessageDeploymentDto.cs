/*
 * Describes a simulation deployment of a message: mission, id, level, date and any confirmed
 * validation results, which may be null.
 */
using System.Collections.Generic;
using DomainServices.Contracts.Simulation.Scheduler;

namespace DomainServices.Dto.Messages
{
    public class SimulationMessageDeploymentDto
    {
        public Guid MissionId { get; set; }

        public Guid Id { get; set; }

        public int Level { get; set; }

        public DateTime Date { get; set; }

        public List<ValidateSimulationMessageDateResultContract>? ConfirmedValidationResults { get; set; }
    }
}
