/*
 * Validation outcomes for checking simulation events, messages and information against mission and
 * event time spans, numbered implicitly from 1 to 15. Each translation key is the enum name plus
 * an underscore and the member name, so the keys follow the member names.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum SimulationSchedulerValidationResultEnum
{
    [TranslationKey("SimulationSchedulerValidationResultEnum_EventStartDateIsNotInDurationOfMission")]
    EventStartDateIsNotInDurationOfMission = 1,

    /// <summary>
    /// Members ending in a _Suggest part pair with a base check: this one is 2,
    /// MessageDateIsNotInDurationOfEvent 5 is followed by its suggestion variant 6, and the mission
    /// message check 7 is followed by 8.
    /// </summary>
    [TranslationKey("SimulationSchedulerValidationResultEnum_EventEndDateIsNotInDurationOfMission_SuggestMissionEndDateChange")]
    EventEndDateIsNotInDurationOfMission_SuggestMissionEndDateChange,

    [TranslationKey("SimulationSchedulerValidationResultEnum_EventEndDateIsEarlierThanStartDate")]
    EventEndDateIsEarlierThanStartDate,
    
    [TranslationKey("SimulationSchedulerValidationResultEnum_EventMessageDateIsNotInDurationOfEvent")]
    EventMessageDateIsNotInDurationOfEvent,
    
    [TranslationKey("SimulationSchedulerValidationResultEnum_MessageDateIsNotInDurationOfEvent")]
    MessageDateIsNotInDurationOfEvent,

    [TranslationKey("SimulationSchedulerValidationResultEnum_MessageDateIsNotInDurationOfEvent_SuggestEventEndDateChange")]
    MessageDateIsNotInDurationOfEvent_SuggestEventEndDateChange,

    [TranslationKey("SimulationSchedulerValidationResultEnum_MessageDateIsNotInDurationOfMission")]
    MessageDateIsNotInDurationOfMission,

    [TranslationKey("SimulationSchedulerValidationResultEnum_MessageDateIsNotInDurationOfMission_SuggestMissionEndDateChange")]
    MessageDateIsNotInDurationOfMission_SuggestMissionEndDateChange,

    /// <summary>
    /// MessageDateShouldBeChanged, value 9, is the only member without a TranslationKey.
    /// </summary>
    MessageDateShouldBeChanged,

    [TranslationKey("SimulationSchedulerValidationResultEnum_MessageHasBeenSent")]
    MessageHasBeenSent,
    
    [TranslationKey("SimulationSchedulerValidationResultEnum_CouldNotActivateMessageWhenEventIsNotActivated")]
    CouldNotActivateMessageWhenEventIsNotActivated,
    
    [TranslationKey("SimulationSchedulerValidationResultEnum_MessageDateIsEarlierThanCurrentSimulationTimerDate")]
    MessageDateIsEarlierThanCurrentSimulationTimerDate,
    
    [TranslationKey("SimulationSchedulerValidationResultEnum_InformationDateIsNotInDurationOfMission")]
    InformationDateIsNotInDurationOfMission,
    [TranslationKey("SimulationSchedulerValidationResultEnum_DeployToEventNotConfirmed")]
    DeployToEventNotConfirmed,
    /// <summary>
    /// JokerMessages is the last value, 15, and DeployToEventNotConfirmed is 14.
    /// </summary>
    [TranslationKey("SimulationSchedulerValidationResultEnum_JokerMessages")]
    JokerMessages
}
