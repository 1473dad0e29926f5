/*
 * Validation result for the date change of an information item, compared by value.
 */
using Common.Enums;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class ValidateSimulationInformationDateResultContract : ValidateSimulationItemDateResultContract
	{
		public Guid? InformationId { get; set; }
		public bool IsDateChanged { get; set; }

		public override bool Equals(object other)
		{
			if (other == null)
			{
				return false;
			}

			if (other is not ValidateSimulationInformationDateResultContract rh)
			{
				return false;
			}

			// Equal when mission, information id, result enum, date-changed flag and error flag
			// all match.
			return MissionId == rh.MissionId
					&& InformationId == rh.InformationId
					&& Result.Value == rh.Result.Value
					&& IsDateChanged == rh.IsDateChanged
					&& IsError == rh.IsError;
		}

		public override int GetHashCode()
		{
			// Hashes the same fields as Equals. A null MissionId or Result hashes as Guid.Empty or
			// the enum default, and a null InformationId hashes as zero.
			return (MissionId ?? Guid.Empty).GetHashCode()
					^ InformationId.GetHashCode()
					^ (Result?.Value ?? default(SimulationSchedulerValidationResultEnum)).GetHashCode()
					^ IsDateChanged.GetHashCode()
					^ IsError.GetHashCode();
		}
	}
}
