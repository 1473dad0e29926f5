/*
 * Builds message-date validation results. Each one copies the mission, event and message ids and
 * the date-changed flag fixed at construction.
 */
using Common.Enums;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class ValidateSimulationMessageDateResultContractCreator
	{
		public Guid? MissionId { get; set; }
		public Guid? EventId { get; set; }
		public Guid? MessageId { get; set; }
		public bool IsDateChanged { get; set; }

		public ValidateSimulationMessageDateResultContractCreator(Guid? missionId, Guid? eventId, Guid? messageId, bool isDateChanged)
		{
			MissionId = missionId;
			EventId = eventId;
			MessageId = messageId;
			IsDateChanged = isDateChanged;
		}

		/// <summary>
		/// Error results set IsError to true and leave all three suggested dates null.
		/// </summary>
		public ValidateSimulationMessageDateResultContract CreateError(SimulationSchedulerValidationResultEnum validationResult)
		{
			return new ValidateSimulationMessageDateResultContract
			{
				MissionId = MissionId,
				EventId = EventId,
				MessageId = MessageId,
				Result = new EnumContract<SimulationSchedulerValidationResultEnum>(validationResult),
				IsDateChanged = IsDateChanged,
				IsError = true
			};
		}

		/// <summary>
		/// Question results set IsError to false and fill whichever suggested dates are passed,
		/// each defaulting to null. So CreateQuestion(code) yields a question with no suggestions,
		/// and it still differs from CreateError(code) because Equals checks IsError.
		/// </summary>
		public ValidateSimulationMessageDateResultContract CreateQuestion(SimulationSchedulerValidationResultEnum validationResult,
			DateTime? suggestedPlannedDate = null, DateTime? suggestedMissionSimulationEndDate = null, DateTime? suggestedEventEndDate = null)
		{
			return new ValidateSimulationMessageDateResultContract
			{
				MissionId = MissionId,
				EventId = EventId,
				MessageId = MessageId,
				Result = new EnumContract<SimulationSchedulerValidationResultEnum>(validationResult),
				IsDateChanged = IsDateChanged,
				SuggestedPlannedDate = suggestedPlannedDate,
				SuggestedMissionSimulationEndDate = suggestedMissionSimulationEndDate,
				SuggestedEventEndDate = suggestedEventEndDate,
				IsError = false,
			};
		}
	}
}
