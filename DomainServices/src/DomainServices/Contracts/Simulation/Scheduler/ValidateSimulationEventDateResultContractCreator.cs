/*
 * Builds event-date validation results. Every result from one creator carries the mission, the
 * event and the two change flags captured at construction. CreateError gives a result with IsError
 * true, and CreateQuestion gives a result with IsError false that may carry a suggested mission
 * simulation end date.
 */
using Common.Enums;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class ValidateSimulationEventDateResultContractCreator
	{
		public Guid? MissionId { get; set; }
		public Guid? EventId { get; set; }
		public bool IsStartDateChanged { get; set; }
		public bool IsEndDateChanged { get; set; }

		public ValidateSimulationEventDateResultContractCreator(Guid? missionId, Guid? eventId, bool isStartDateChanged, bool isEndDateChanged)
		{
			MissionId = missionId;
			EventId = eventId;
			IsStartDateChanged = isStartDateChanged;
			IsEndDateChanged = isEndDateChanged;
		}

		/// <summary>
		/// Only error results carry a message id, which defaults to null. They leave the suggested
		/// end date null and set IsError to true.
		/// </summary>
		public ValidateSimulationEventDateResultContract CreateError(SimulationSchedulerValidationResultEnum validationResult, Guid? messageId = null)
		{
			return new ValidateSimulationEventDateResultContract
			{
				MissionId = MissionId,
				EventId = EventId,
				MessageId = messageId,
				Result = new EnumContract<SimulationSchedulerValidationResultEnum>(validationResult),
				IsStartDateChanged = IsStartDateChanged,
				IsEndDateChanged = IsEndDateChanged,
				IsError = true
			};
		}

		/// <summary>
		/// Question results leave MessageId null and set IsError to false. Since Equals checks
		/// IsError, an error and a question built with the same result enum never compare equal.
		/// </summary>
		public ValidateSimulationEventDateResultContract CreateQuestion(SimulationSchedulerValidationResultEnum validationResult, DateTime? suggestedMissionSimulationEndDate)
		{
			return new ValidateSimulationEventDateResultContract
			{
				MissionId = MissionId,
				EventId = EventId,
				Result = new EnumContract<SimulationSchedulerValidationResultEnum>(validationResult),
				IsStartDateChanged = IsStartDateChanged,
				IsEndDateChanged = IsEndDateChanged,
				SuggestedMissionSimulationEndDate = suggestedMissionSimulationEndDate,
				IsError = false
			};
		}

	}
}
