/*
 * Shared base for date-change outcomes: a success flag and an error flag.
 */
namespace DomainServices.Contracts.Simulation.Scheduler
{
	public abstract class SetSimulationItemDateResultContract
	{
		public bool Success { get; set; }
		public bool HasErrors { get; set; }
	}
}
