/*
 * Reports the outcome of adding a message: a success flag, an optional Id and the simulation
 * date-setting result.
 */
using DomainServices.Contracts.Simulation.Scheduler;

namespace DomainServices.Contracts.Messages
{
	public class AddMessageResultContract
	{
		public bool Success { get; set; }
		public Guid? Id { get; set; }
		public SetSimulationMessageDateResultContract SimulationMessageDeploymentResult { get; set; }
	}
}
