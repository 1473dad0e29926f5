/*
 * Validation result for a message date change. It carries optional suggested dates for the planned
 * date, the mission end and the event end, and it defines value equality so results can be matched
 * in lists.
 */
using Common.Enums;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class ValidateSimulationMessageDateResultContract : ValidateSimulationItemDateResultContract
	{
		public Guid? EventId { get; set; }
		public Guid? MessageId { get; set; }
		public bool IsDateChanged { get; set; }
		public DateTime? SuggestedPlannedDate { get; set; }
		public DateTime? SuggestedMissionSimulationEndDate { get; set; }
		public DateTime? SuggestedEventEndDate { get; set; }

		public override bool Equals(object other)
		{
			if (other == null)
			{
				return false;
			}

			if (other is not ValidateSimulationMessageDateResultContract rh)
			{
				return false;
			}

			// Each of the three suggested dates counts only by presence. For example, two results
			// that both hold a SuggestedPlannedDate, but different ones, are equal if every other
			// field matches.
			return MissionId == rh.MissionId
					&& EventId == rh.EventId
					&& MessageId == rh.MessageId
					&& Result.Value == rh.Result.Value
					&& IsDateChanged == rh.IsDateChanged
					&& SuggestedPlannedDate.HasValue == rh.SuggestedPlannedDate.HasValue
					&& SuggestedMissionSimulationEndDate.HasValue == rh.SuggestedMissionSimulationEndDate.HasValue
					&& SuggestedEventEndDate.HasValue == rh.SuggestedEventEndDate.HasValue
					&& IsError == rh.IsError;
		}

		public override int GetHashCode()
		{
			// XOR of the same fields as Equals, with the suggested dates reduced to HasValue, so
			// equal results get equal hashes. A null Guid? hashes to zero, and a null Result
			// hashes as the enum default.
			return (MissionId ?? Guid.Empty).GetHashCode()
					^ EventId.GetHashCode()
					^ MessageId.GetHashCode()
					^ (Result?.Value ?? default(SimulationSchedulerValidationResultEnum)).GetHashCode()
					^ IsDateChanged.GetHashCode()
					^ SuggestedPlannedDate.HasValue.GetHashCode()
					^ SuggestedMissionSimulationEndDate.HasValue.GetHashCode()
					^ SuggestedEventEndDate.HasValue.GetHashCode()
					^ IsError.GetHashCode();
		}
	}
}
