/*
 * Outcome of setting a message date: validation results and an optional message id.
 */
namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class SetSimulationMessageDateResultContract : SetSimulationItemDateResultContract
	{
		public List<ValidateSimulationMessageDateResultContract> ValidationResults { get; set; }
		public Guid? Id { get; set; }
	}
}
