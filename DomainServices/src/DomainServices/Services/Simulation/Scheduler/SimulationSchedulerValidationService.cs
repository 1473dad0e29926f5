/*
 * Validates proposed dates for simulation events, messages and information items against the
 * stored mission, the event and the running simulation timer. Each public method loads the stored
 * records through the data-loading service and decides whether a date really changed, treating
 * differences under one minute as unchanged. It then hands off to a private overload that collects
 * errors and questions, some of which carry suggested dates. When a stored message is moved, every
 * unsent message of its event is shifted by the same offset and each one is validated.
 */
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Dto.Simulation.Scheduler;
using Common;
using Common.DateTimeCommon;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Simulation.Scheduler;
using Common.Enums;
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Simulation.Scheduler;

public class SimulationSchedulerValidationService : ISimulationSchedulerValidationService
{
    private readonly ISimulationSchedulerValidationDataLoadingService simulationSchedulerDataLoadingService;
    private readonly ISimulationTimerService simulationTimerService;

    public SimulationSchedulerValidationService(
        ISimulationSchedulerValidationDataLoadingService simulationSchedulerDataLoadingService,
        ISimulationTimerService simulationTimerService)
    {
        this.simulationSchedulerDataLoadingService = simulationSchedulerDataLoadingService;
        this.simulationTimerService = simulationTimerService;
    }

    public async Task<List<ValidateSimulationEventDateResultContract>> ValidateEvent(ValidateSimulationEventDateContract contract)
    {
        // Messages are loaded only for an existing event; for a new event the list stays null, and
        // the private overload treats it as empty.
        var mission = await simulationSchedulerDataLoadingService.GetMission(contract.MissionId);
        var @event = contract.Id.HasValue ? await simulationSchedulerDataLoadingService.GetEvent(contract.Id.Value) : null;
        var messages = contract.Id.HasValue ? await simulationSchedulerDataLoadingService.GetNotSentEventMessages(contract.Id.Value) : null;

        // A start date counts as changed when there is no stored event or no stored start.
        // Otherwise it counts only when the gap is at least one minute, so a stored 10:00:00
        // against 10:00:30 (0.5 min) is unchanged and the mission range check on the start is
        // skipped.
        var isStartDateChanged = @event is not { StartDate: not null }
            || Math.Abs((contract.StartDate - @event.StartDate.Value).TotalMinutes) >= 1;

        var isEndDateChanged = @event is not { EndDate: not null }
            || Math.Abs((contract.EndDate - @event.EndDate.Value).TotalMinutes) >= 1;

        // The contract end date, passed through RoundUpToFullHour, is the mission end offered with
        // the question raised when the event ends outside the mission.
        return ValidateEvent(
            contract,
            mission,
            messages,
            isStartDateChanged,
            isEndDateChanged,
            suggestedMissionSimulationEndDate: DateTimeHelper.RoundUpToFullHour(contract.EndDate));
    }

    public async Task<List<ValidateSimulationMessageDateResultContract>> ValidateMessage(ValidateSimulationMessageDateContract contract)
    {
        var mission = await simulationSchedulerDataLoadingService.GetMission(contract.MissionId);
        // The event is looked up first by message id (Guid.Empty for a new message) and event id,
        // then by event id alone. It may still be null, and the later checks allow for that.
        var @event = await simulationSchedulerDataLoadingService.GetMessageEvent(contract.Id ?? Guid.Empty, contract.EventId)
            ?? await simulationSchedulerDataLoadingService.GetEvent(contract.EventId ?? Guid.Empty);
        var message = contract.Id.HasValue ? await simulationSchedulerDataLoadingService.GetMessage(contract.Id.Value) : null;

        var originalMessage = message;
        var currentSimulationTimerDate = await GetCurrentSimulationTimerDate(mission);

        // The same one-minute rule applies as for events: a message with no stored date always
        // counts as changed.
        var isDateChanged = originalMessage is not { Date: not null }
            || Math.Abs((contract.Date - originalMessage.Date.Value).TotalMinutes) >= 1;
        // The offset exists only when a stored dated message moved. For example, stored 09:00 and
        // requested 09:30 give +30 minutes; a new message gives null.
        TimeSpan? dateChangeOffset = isDateChanged && originalMessage?.Date is not null
            ? contract.Date - originalMessage.Date.Value
            : null;

        var creator = new ValidateSimulationMessageDateResultContractCreator(mission.Id, @event?.Id, contract.Id, isDateChanged);

        // A date change inside a joker event returns this single error at once and skips every
        // other check.
        if (isDateChanged && @event is { IsJoker: true })
        {
            return [creator.CreateError(SimulationSchedulerValidationResultEnum.JokerMessages)];
        }

        // Moving an already sent message is rejected unless the request is a message deployment.
        if (isDateChanged && originalMessage?.IsSent == true && !contract.IsMessageDeployment)
        {
            return [creator.CreateError(SimulationSchedulerValidationResultEnum.MessageHasBeenSent)];
        }

        // This branch runs only when a stored message moved and its event has both dates; it
        // returns without reaching the single-message validation below.
        if (dateChangeOffset != null
            && @event is { StartDate: not null, EndDate: not null })
        {
            // All unsent messages of the event are reloaded. The latest shifted date becomes the
            // suggested event end, and that date rounded up to the hour becomes the suggested
            // mission end.
            var messagesBeforeOffset = await simulationSchedulerDataLoadingService.GetNotSentEventMessages(@event.Id);
            //change all messages by the same count of minutes
            var maxChangedMessagePlannedDate = messagesBeforeOffset
                        .Where(x => x.Date.HasValue)
                        .Select(x => x.Date!.Value.Add(dateChangeOffset.Value))
                        .Max();

            // Each dated unsent message is validated at its date plus the offset. For the
            // triggering message, stored date + (requested − stored) equals the requested date.
            // Outside a deployment, each message also gets a non-error entry whose
            // SuggestedPlannedDate is its shifted date.
            return [
                .. messagesBeforeOffset
                    .Where(x => x.Date.HasValue)
                    .SelectMany(x =>
                        ValidateMessage(
                            new(mission.Id, @event?.Id, x.Id, isDateChanged: true),
                            new()
                            {
                                Id = x.Id,
                                Date = x.Date.Value.Add(dateChangeOffset.Value),
                                MissionId = mission.Id,
                            },
                            mission,
                            @event,
                            isDateChanged: true,
                            suggestedEventEndDate: maxChangedMessagePlannedDate,
                            suggestedMissionSimulationEndDate: DateTimeHelper.RoundUpToFullHour(maxChangedMessagePlannedDate),
                            currentSimulationTimerDate))
                    //validation of messages which have date changed just by offset of trigger message
                    .Union(messagesBeforeOffset
                    .Where(x => !contract.IsMessageDeployment && x.Date.HasValue)
                    .Select(message => new ValidateSimulationMessageDateResultContract
                    {
                        MissionId = mission.Id,
                        EventId = @event?.Id,
                        MessageId = message.Id,
                        Result = new(SimulationSchedulerValidationResultEnum.EventMessageDateIsNotInDurationOfEvent),
                        IsDateChanged = isDateChanged,
                        SuggestedPlannedDate = dateChangeOffset.HasValue
                            ? message.Date!.Value.Add(dateChangeOffset.Value)
                            : message.Date!.Value,
                        IsError = false,
                    }))
            ];
        }

        // Otherwise only the requested date is checked, and it doubles as the suggested event end.
        return ValidateMessage(creator, contract, mission, @event, isDateChanged, suggestedEventEndDate: contract.Date, suggestedMissionSimulationEndDate: DateTimeHelper.RoundUpToFullHour(contract.Date), currentSimulationTimerDate);
    }

    public async Task<List<ValidateSimulationInformationDateResultContract>> ValidateInformation(ValidateSimulationInformationDateContract contract)
    {
        var mission = await simulationSchedulerDataLoadingService.GetMission(contract.MissionId);
        var information = contract.Id.HasValue ? await simulationSchedulerDataLoadingService.GetInformation(contract.Id.Value) : null;

        // Same rule as for messages: a missing stored date, or a gap of at least one minute, marks
        // the date as changed.
        var isDateChanged = information is not { Date: not null }
            || Math.Abs((contract.Date - information.Date.Value).TotalMinutes) >= 1;

        return ValidateInformation(contract, mission, isDateChanged);
    }

    /// <summary>
    /// Current simulation time is the mission start plus the ticks elapsed on the timer; a missing
    /// timer state counts as zero. For example, a start of 08:00 with 90 minutes elapsed gives
    /// 09:30. Non-simulation missions and missions without a start get null, which disables the
    /// timer check.
    /// </summary>
    private async Task<DateTime?> GetCurrentSimulationTimerDate(SimulationSchedulerMissionDto mission)
    {
        if (mission.MissionCategory == MissionCategoryEnum.Simulation && mission.StartDate.HasValue)
        {
            var timerState = await simulationTimerService.TryGetTimerState(mission.Id);
            return mission.StartDate.Value.AddTicks(timerState?.ElapsedTimeTicks ?? 0);
        }

        return null;
    }

    /// <summary>
    /// Every failing check is added to the list, so one call can report several problems instead of
    /// stopping at the first.
    /// </summary>
    private List<ValidateSimulationEventDateResultContract> ValidateEvent(
        ValidateSimulationEventDateContract contract,
        SimulationSchedulerMissionDto mission,
        List<SimulationSchedulerMessageDto> messages,
        bool isStartDateChanged,
        bool isEndDateChanged,
        DateTime suggestedMissionSimulationEndDate)
    {
        var creator = new ValidateSimulationEventDateResultContractCreator(mission.Id, contract.Id, isStartDateChanged, isEndDateChanged);
        var result = new List<ValidateSimulationEventDateResultContract>();

        //start date validations in case that the date is changed
        if (isStartDateChanged)
        {
            // A null mission start fails this check. So does a null mission end, because the
            // lifted comparison with null is false.
            if (mission.StartDate is null 
                || mission.StartDate > contract.StartDate
                || !(contract.StartDate <= mission.EndDate))
            {
                result.Add(creator.CreateError(SimulationSchedulerValidationResultEnum.EventStartDateIsNotInDurationOfMission));
            }
        }

        //end date validations in case that the date is changed
        if (isEndDateChanged)
        {
            if (mission.StartDate is null 
                || mission.StartDate > contract.EndDate 
                || !(contract.EndDate <= mission.EndDate))
            {
                // An end outside the mission is raised as a question carrying the suggested
                // mission end, not as an error.
                result.Add(creator.CreateQuestion(SimulationSchedulerValidationResultEnum.EventEndDateIsNotInDurationOfMission_SuggestMissionEndDateChange, suggestedMissionSimulationEndDate));
            }
        }

        //join event validations
        if (contract.StartDate > contract.EndDate)
        {
            result.Add(creator.CreateError(SimulationSchedulerValidationResultEnum.EventEndDateIsEarlierThanStartDate));
        }

        // Messages are checked against the requested window whether or not either date changed;
        // undated messages are skipped and each failure names its message id.
        foreach (var message in messages ?? Enumerable.Empty<SimulationSchedulerMessageDto>())
        {
            if (message.Date is not null
                && !(contract.StartDate <= message.Date
                && message.Date <= contract.EndDate))
            {
                result.Add(creator.CreateError(SimulationSchedulerValidationResultEnum.EventMessageDateIsNotInDurationOfEvent, messageId: message.Id));
            }
        }

        return result;
    }

    /// <summary>
    /// A null event skips both event checks; the mission and timer checks always run.
    /// </summary>
    private List<ValidateSimulationMessageDateResultContract> ValidateMessage(
        ValidateSimulationMessageDateResultContractCreator creator,
        ValidateSimulationMessageDateContract contract,
        SimulationSchedulerMissionDto mission,
        SimulationSchedulerEventDto @event,
        bool isDateChanged,
        DateTime suggestedEventEndDate,
        DateTime suggestedMissionSimulationEndDate,
        DateTime? currentSimulationTimerDate)
    {
        var result = new List<ValidateSimulationMessageDateResultContract>();

        // If the event has no start date the comparison is false, so the error is still raised.
        if (@event is not null && !(@event.StartDate <= contract.Date))
        {
            result.Add(creator.CreateError(SimulationSchedulerValidationResultEnum.MessageDateIsNotInDurationOfEvent));
        }
        if (@event is not null && !(contract.Date <= @event.EndDate))
        {
            // A message after the event end is raised as a question carrying the suggested event
            // end.
            result.Add(creator.CreateQuestion(
                SimulationSchedulerValidationResultEnum.MessageDateIsNotInDurationOfEvent_SuggestEventEndDateChange,
                suggestedEventEndDate: suggestedEventEndDate));
        }

        //mission validations
        if (!(mission.StartDate <= contract.Date))
        {
            // A null mission start, or a date before it, is an error.
            result.Add(creator.CreateError(SimulationSchedulerValidationResultEnum.MessageDateIsNotInDurationOfMission));
        }
        if (!(contract.Date <= mission.EndDate))
        {
            // A date past the mission end, or a mission with no end, gives a question with no
            // suggested event end and the suggested mission end.
            result.Add(creator.CreateQuestion(SimulationSchedulerValidationResultEnum.MessageDateIsNotInDurationOfMission_SuggestMissionEndDateChange, null, suggestedMissionSimulationEndDate));
        }

        // The timer date is trimmed at the minute fragment before comparing, and a null timer date
        // skips this question entirely.
        if (currentSimulationTimerDate.HasValue && contract.Date < DateTimeHelper.TrimTime(currentSimulationTimerDate.Value, global::Common.DateTimeCommon.TimeFragment.Minute))
        {
            result.Add(creator.CreateQuestion(SimulationSchedulerValidationResultEnum.MessageDateIsEarlierThanCurrentSimulationTimerDate));
        }

        return result;
    }

    private List<ValidateSimulationInformationDateResultContract> ValidateInformation(
        ValidateSimulationInformationDateContract contract,
        SimulationSchedulerMissionDto mission,
        bool isDateChanged)
    {
        var result = new List<ValidateSimulationInformationDateResultContract>();

        // Information only needs to fall inside the mission; a null mission start or end, or a
        // date outside them, produces one error.
        if (mission.StartDate is null
            || mission.StartDate > contract.Date
            || !(contract.Date <= mission.EndDate))
        {
            result.Add(new ValidateSimulationInformationDateResultContract
            {
                MissionId = mission.Id,
                InformationId = contract.Id,
                Result = new(SimulationSchedulerValidationResultEnum.InformationDateIsNotInDurationOfMission),
                IsDateChanged = isDateChanged,
                IsError = true,
            });
        }

        return result;
    }
}
