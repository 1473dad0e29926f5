/*
 * Outcome of setting the date of an information item, listing its date validation results.
 */
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class SetSimulationInformationDateResultContract : SetSimulationItemDateResultContract
	{
		public List<ValidateSimulationInformationDateResultContract> ValidationResults { get; set; }
	}
}
