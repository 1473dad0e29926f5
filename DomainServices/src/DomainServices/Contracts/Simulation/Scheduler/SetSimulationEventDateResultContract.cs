/*
 * Outcome of setting event dates, listing the event-date validation results found.
 */
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class SetSimulationEventDateResultContract : SetSimulationItemDateResultContract
	{
		public List<ValidateSimulationEventDateResultContract> ValidationResults { get; set; }
	}
}
