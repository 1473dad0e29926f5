/*
 * Shared base for date-validation requests: an optional item id and a mission id.
 */
namespace DomainServices.Contracts.Simulation.Scheduler
{
	public abstract class ValidateSimulationItemDateContract
	{
		public Guid? Id { get; set; }
		public Guid MissionId { get; set; }
	}
}
