/*
 * Shared base for date-change requests: the item id and the mission id.
 */
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public abstract class SetSimulationItemDateContract
	{
		public Guid Id { get; set; }
		public Guid MissionId { get; set; }
	}
}
