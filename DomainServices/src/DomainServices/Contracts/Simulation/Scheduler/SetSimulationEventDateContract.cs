/*
 * Request to move a simulation event to new start and end dates, with validation results already
 * confirmed.
 */
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class SetSimulationEventDateContract : SetSimulationItemDateContract
	{
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public List<ValidateSimulationEventDateResultContract> ConfirmedValidationResults { get; set; }
	}
}
