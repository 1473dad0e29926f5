/*
 * Validation request for proposed start and end dates of a simulation event.
 */
namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class ValidateSimulationEventDateContract : ValidateSimulationItemDateContract
	{
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
	}
}
