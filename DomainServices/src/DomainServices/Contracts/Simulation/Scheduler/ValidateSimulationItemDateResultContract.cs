/*
 * Shared base for date-validation results: the mission, an error flag and the result code wrapped
 * in EnumContract.
 */
using Common.Enums;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public abstract class ValidateSimulationItemDateResultContract
	{
		public Guid? MissionId { get; set; }
		public bool IsError { get; set; }
		public EnumContract<SimulationSchedulerValidationResultEnum> Result { get; set; }
	}
}
