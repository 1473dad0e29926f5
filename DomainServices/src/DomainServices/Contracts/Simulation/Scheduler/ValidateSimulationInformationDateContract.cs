/*
 * Validation request for a proposed date of a simulation information item.
 */
namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class ValidateSimulationInformationDateContract : ValidateSimulationItemDateContract
	{
		public DateTime Date { get; set; }
	}
}
