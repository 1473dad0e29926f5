/*
 * Validation request for a proposed message date, with an optional event and a deployment flag.
 */
namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class ValidateSimulationMessageDateContract : ValidateSimulationItemDateContract
	{
		public DateTime Date { get; set; }
		public Guid? EventId { get; set; }
		public bool IsMessageDeployment { get; set; }
	}
}
