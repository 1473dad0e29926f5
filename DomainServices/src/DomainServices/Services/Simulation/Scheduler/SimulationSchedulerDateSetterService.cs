/*
 * Rewrites the planned dates of a simulation event, message or information item inside a
 * transaction scope. For events and messages it also applies follow-on changes that the caller has
 * confirmed from earlier validation results. Each public setter loads its entity by id and
 * silently skips the update when no entity matches, then hands any confirmed results to the
 * ApplyAdditionalChanges overload chosen by the result type, and finally commits. Those overloads
 * can change a mission's simulation duration, move an event's end date and shift several messages'
 * planned dates. A duration change is also pushed to clients through the notifier.
 */
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Simulation.Scheduler;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.Simulation.Scheduler;

public class SimulationSchedulerDateSetterService : ISimulationSchedulerDateSetterService
{
    private readonly IRepository<Mission> missionRepository;
    private readonly IRepository<SimulationMessage> messageRepository;
    private readonly IRepository<SimulationEvent> eventRepository;
    private readonly IRepository<SimulationInformation> informationRepository;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly ISimulationChangeClientNotifier simulationChangeClientNotifier;

    public SimulationSchedulerDateSetterService(IRepository<Mission> missionRepository,
        IRepository<SimulationMessage> messageRepository,
        IRepository<SimulationEvent> eventRepository,
        IRepository<SimulationInformation> informationRepository,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        ISimulationChangeClientNotifier simulationChangeClientNotifier)
    {
        this.missionRepository = missionRepository;
        this.messageRepository = messageRepository;
        this.eventRepository = eventRepository;
        this.informationRepository = informationRepository;
        this.dataContextProvider = dataContextProvider;
        this.simulationChangeClientNotifier = simulationChangeClientNotifier;
    }

    public async Task SetEventDate(SetSimulationEventDateContract contract)
    {
        // Opens the scope that the final CommitAsync completes, so the entity's own date change
        // and any confirmed follow-on changes are committed together.
        await using var scope = dataContextProvider.CreateTransactionScope();

        // An unknown id is not an error: the date update is skipped, but confirmed follow-on
        // changes are still applied.
        var @event = await eventRepository.GetFirstOrDefaultAsync(x => x.Id == contract.Id);
        if (@event != null)
        {
            @event.StartDate = contract.StartDate;
            @event.EndDate = contract.EndDate;
            eventRepository.Update(@event);
        }

        // The null-conditional check treats a null list the same as an empty one, so no follow-on
        // changes are made in either case.
        if (contract.ConfirmedValidationResults?.Any() == true)
        {
            // Overload resolution picks the variant for event results from the list's element
            // type, and that variant only looks at the mission end date.
            await ApplyAdditionalChanges(contract.ConfirmedValidationResults);
        }

        await scope.CommitAsync();
    }

    public async Task SetMessageDate(SetSimulationMessageDateContract contract)
    {
        await using var scope = dataContextProvider.CreateTransactionScope();

        var message = await messageRepository.GetFirstOrDefaultAsync(x => x.Id == contract.Id);
        if (message != null)
        {
            message.PlannedDate = contract.Date;
            messageRepository.Update(message);
        }

        if (contract.ConfirmedValidationResults?.Any() == true)
        {
            // This is the variant for message results, which besides the mission can also move an
            // event's end date and other messages' planned dates.
            await ApplyAdditionalChanges(contract.ConfirmedValidationResults);
        }

        await scope.CommitAsync();
    }

    public async Task SetInformationDate(SetSimulationInformationDateContract contract)
    {
        // Information items take no confirmed follow-on changes, so only the item's own planned
        // date is written.
        await using var scope = dataContextProvider.CreateTransactionScope();

        var information = await informationRepository.GetFirstOrDefaultAsync(x => x.Id == contract.Id);
        if (information != null)
        {
            information.PlannedDate = contract.Date;
            informationRepository.Update(information);
        }

        await scope.CommitAsync();
    }

    private async Task ApplyAdditionalChanges(List<ValidateSimulationEventDateResultContract> additionalChanges)
    {
        // Only the first result that carries both a mission id and a suggested end date is used,
        // and any later ones are ignored.
        var missionChange = additionalChanges
            .Where(x => x.SuggestedMissionSimulationEndDate.HasValue && x.MissionId.HasValue)
            .Select(x => new
            {
                MissionId = x.MissionId!.Value,
                SuggestedMissionSimulationEndDate = x.SuggestedMissionSimulationEndDate!.Value
            }).FirstOrDefault();
        if (missionChange != null)
        {
            await UpdateMission(missionChange.MissionId, missionChange.SuggestedMissionSimulationEndDate);
        }
    }

    private async Task ApplyAdditionalChanges(List<ValidateSimulationMessageDateResultContract> additionalChanges)
    {
        var missionChange = additionalChanges
            .Where(x => x.SuggestedMissionSimulationEndDate.HasValue && x.MissionId.HasValue)
            .Select(x => new
            {
                MissionId = x.MissionId!.Value,
                SuggestedMissionSimulationEndDate = x.SuggestedMissionSimulationEndDate!.Value
            }).FirstOrDefault();

        var eventChange = additionalChanges
            .Where(x => x.SuggestedEventEndDate.HasValue && x.EventId.HasValue)
            .Select(x => new
            {
                EventId = x.EventId!.Value,
                SuggestedEventEndDate = x.SuggestedEventEndDate!.Value
            }).FirstOrDefault();

        // ToDictionary throws ArgumentException if two results name the same message id.
        var messageChanges = additionalChanges
            .Where(x => x.SuggestedPlannedDate.HasValue && x.MessageId.HasValue)
            .Select(x => new
            {
                MessageId = x.MessageId!.Value,
                SuggestedPlannedDate = x.SuggestedPlannedDate!.Value
            })
            .ToDictionary(x => x.MessageId, x => x.SuggestedPlannedDate);

        if (missionChange != null)
        {
            await UpdateMission(missionChange.MissionId, missionChange.SuggestedMissionSimulationEndDate);
        }

        if (eventChange != null)
        {
            await UpdateEvent(eventChange.EventId, eventChange.SuggestedEventEndDate);
        }
        
        // An empty dictionary skips the message query entirely.
        if (messageChanges?.Any() == true)
        {
            await UpdateMessages(messageChanges);
        }
    }

    private async Task UpdateMission(Guid missionId, DateTime suggestedMissionSimulationEndDate)
    {
        var mission = await missionRepository.GetSingleAsync(x => x.Id == missionId);
        // Without a simulation start date no duration can be derived, so the mission is left
        // unchanged and no notification is sent.
        if (mission.SimulationStartDate != null)
        {
            // The duration is the suggested end minus the start, rounded to whole hours.
            // Math.Round rounds halves to even, so a start at 08:00 and an end at 10:30 two days
            // later give 58.5 hours, which becomes 58. An end before the start gives a negative
            // value.
            var newDurationInHours =
                Convert.ToInt32(
                    Math.Round((suggestedMissionSimulationEndDate - mission.SimulationStartDate!.Value).TotalHours));
            mission.SimulationDurationInHours = newDurationInHours;
            missionRepository.Update(mission);
            // Clients get the new hour count as an Update action, and this call is made before the
            // caller's scope is committed.
            await simulationChangeClientNotifier.Notify(new SimulationDurationChangeEvent()
            {
                ActionType = ActionTypeEnum.Update,
                MissionId = mission.Id,
                MissionDurationInHours = newDurationInHours
            });
        }
    }

    private async Task UpdateEvent(Guid eventId, DateTime suggestedEventEndDate)
    {
        // Only the end date is moved, so the event's start date stays as stored.
        var @event = await eventRepository.GetSingleAsync(x => x.Id == eventId);
        @event.EndDate = suggestedEventEndDate;
        eventRepository.Update(@event);
    }

    // message : suggested planned date
    private async Task UpdateMessages(Dictionary<Guid, DateTime> messageChanges)
    {
        // Loads all affected messages in one query filtered on the dictionary keys, and ids with
        // no matching message are simply skipped.
        var messagesToUpdate = await messageRepository.GetMany(x => messageChanges.Keys.Contains(x.Id)).ToListAsync();
        foreach (var message in messagesToUpdate)
        {
            message.PlannedDate = messageChanges[message.Id];
            await messageRepository.UpdateAsync(message);
        }
    }
}
