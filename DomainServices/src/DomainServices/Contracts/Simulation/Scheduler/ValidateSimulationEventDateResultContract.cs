/*
 * Validation result for an event date change. It overrides equality so List.Contains and similar
 * lookups match results by field values, not by reference.
 */
using Common.Enums;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class ValidateSimulationEventDateResultContract : ValidateSimulationItemDateResultContract
	{
		public Guid? EventId { get; set; }
		public Guid? MessageId { get; set; }
		public bool IsStartDateChanged { get; set; }
		public bool IsEndDateChanged { get; set; }
		public DateTime? SuggestedMissionSimulationEndDate { get; set; }

		public override bool Equals(object other)
		{
			if (other == null)
			{
				return false;
			}

			if (other is not ValidateSimulationEventDateResultContract rh)
			{
				return false;
			}

			// Compares mission, event, message, result enum, both change flags and error flag. The
			// suggested end date counts only by presence, so two results holding different
			// suggested dates are equal when everything else matches.
			return MissionId == rh.MissionId
					&& EventId == rh.EventId
					&& MessageId == rh.MessageId
					&& Result.Value == rh.Result.Value
					&& IsStartDateChanged == rh.IsStartDateChanged
					&& IsEndDateChanged == rh.IsEndDateChanged
					&& SuggestedMissionSimulationEndDate.HasValue == rh.SuggestedMissionSimulationEndDate.HasValue
					&& IsError == rh.IsError;
		}

		public override int GetHashCode()
		{
			// XORs the same fields that Equals uses, with the suggested date reduced to HasValue,
			// so equal results hash alike. A null MissionId or Result hashes as Guid.Empty or the
			// enum default.
			return (MissionId ?? Guid.Empty).GetHashCode()
					^ EventId.GetHashCode()
					^ MessageId.GetHashCode()
					^ (Result?.Value ?? default(SimulationSchedulerValidationResultEnum)).GetHashCode()
					^ IsStartDateChanged.GetHashCode()
					^ IsEndDateChanged.GetHashCode()
					^ SuggestedMissionSimulationEndDate.HasValue.GetHashCode()
					^ IsError.GetHashCode();
		}
	}
}
