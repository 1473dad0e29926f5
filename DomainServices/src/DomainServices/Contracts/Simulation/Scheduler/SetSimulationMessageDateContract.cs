/*
 * Request to set a simulation message date, optionally linked to an event and marked as a
 * deployment, with confirmed results.
 */
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class SetSimulationMessageDateContract : SetSimulationItemDateContract
	{
		public DateTime Date { get; set; }
		public List<ValidateSimulationMessageDateResultContract> ConfirmedValidationResults { get; set; }
		public bool IsMessageDeployment { get; set; }
		public Guid? EventId { get; set; }
	}
}
