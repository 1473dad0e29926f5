/*
 * Request to set the date of a simulation information item, with validation results already
 * confirmed.
 */
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class SetSimulationInformationDateContract : SetSimulationItemDateContract
	{
		public DateTime Date { get; set; }
		public List<ValidateSimulationInformationDateResultContract> ConfirmedValidationResults { get; set; }
	}
}
