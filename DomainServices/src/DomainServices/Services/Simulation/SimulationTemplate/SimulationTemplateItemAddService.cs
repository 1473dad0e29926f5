/*
 * Adds the three kinds of simulation template item (events, information entries and messages),
 * each inside its own transaction scope from the data context provider. Event and message adds ask
 * the scheduler service to check their dates only when the needed fields are present, while
 * information adds always ask. If the check fails, the method rolls back and returns the
 * scheduler's result unchanged. On success it builds and saves the entity, commits, calls the
 * storybook change notifier and emits a mission synchronization event, though messages emit that
 * event and store attachments before their commit. Event adds also hold a process-wide semaphore
 * so that counting existing events and saving the new, letter-numbered one happen as one step.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using Contracts.Mission.SimulationEntities;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.Users;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Contracts.Simulation.SimulationTemplate.Add;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Simulation.Scheduler;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using Enums;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.Simulation.SimulationTemplate;

internal class SimulationTemplateItemAddService : ISimulationTemplateItemAddService
{
    private readonly IRepository<SimulationMessage> _simulationMessageRepository;
    private readonly IRepository<SimulationEvent> _simulationEventRepository;
    private readonly IRepository<SimulationInformation> _simulationInformationRepository;
    /// <summary>
    /// Checks the planned date of a new item; its Success flag decides whether an add goes ahead or
    /// is rolled back, and a failed result is returned to the caller as it is.
    /// </summary>
    private readonly ISimulationSchedulerService _simulationSchedulerService;
    /// <summary>
    /// Source of the transaction scope that each public add method opens, then commits or rolls
    /// back, and disposes in its finally block.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
    private readonly ISimulationTemplateItemSubservice _simulationTemplateItemSubservice;
    private readonly ISimulationMessageAttachmentService _simulationMessageAttachmentService;
    private readonly IUserSessionManager _userSessionManager;
    private readonly IStorybookChangeNotifier _changeNotifier;
    private readonly ISynchronizationEventEmitterService _synchronizationEventEmitterService;
    private readonly IUserService _userService;

    /// <summary>
    /// Shared by every instance of this service; it allows one event add at a time within this
    /// process.
    /// </summary>
    static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1);

    public SimulationTemplateItemAddService(IRepository<SimulationMessage> simulationMessageRepository,
        IRepository<SimulationEvent> simulationEventRepository, IRepository<SimulationInformation> simulationInformationRepository,
        ISimulationSchedulerService simulationSchedulerService, IDataContextProvider<DataEntitiesContext> dataContextProvider,
        ISimulationTemplateItemSubservice simulationTemplateItemSubservice,
        ISimulationMessageAttachmentService simulationMessageAttachmentService, IUserSessionManager userSessionManager,
        IStorybookChangeNotifier changeNotifier, ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IUserService userService)
    {
        _simulationMessageRepository = simulationMessageRepository;
        _simulationEventRepository = simulationEventRepository;
        _simulationInformationRepository = simulationInformationRepository;
        _simulationSchedulerService = simulationSchedulerService;
        _dataContextProvider = dataContextProvider;
        _simulationTemplateItemSubservice = simulationTemplateItemSubservice;
        _simulationMessageAttachmentService = simulationMessageAttachmentService;
        _userSessionManager = userSessionManager;
        _changeNotifier = changeNotifier;
        _synchronizationEventEmitterService = synchronizationEventEmitterService;
        _userService = userService;
    }

    /// <summary>
    /// The scope is created and the semaphore taken before the try, and the finally block disposes
    /// the scope and releases the semaphore on every exit, so an exception neither leaves the scope
    /// open nor blocks later event adds.
    /// </summary>
    public async Task<SetSimulationEventDateResultContract> AddEvent(AddSimulationEventContract contract)
    {
        var scope = _dataContextProvider.CreateTransactionScope();
        await semaphoreSlim.WaitAsync();
        try
        {
            var result = new SetSimulationEventDateResultContract { Success = true };
            // Scheduler validation runs only when both start and end are given; an event with one
            // or neither date skips it and keeps the initial successful result.
            if (contract.StartEventDateTime.HasValue && contract.EndEventDateTime.HasValue)
            {
                result = await _simulationSchedulerService.SetEventDate(new SetSimulationEventDateContract
                {
                    MissionId = contract.SimulationTemplateId,
                    StartDate = contract.StartEventDateTime.Value,
                    EndDate = contract.EndEventDateTime.Value,
                    ConfirmedValidationResults = contract.ConfirmedValidationResults
                });
            }

            if (result.Success)
            {
                // The letter comes from the number of events this template already has, read
                // before the new event is added, so the first event of a template gets A. The same
                // letter is stored as both local and global number.
                var simulationEventNumber = await GetEventLocalNumber(contract.SimulationTemplateId);

                var simulationEvent = new SimulationEvent
                {
                    Color = contract.Color?.Value,
                    ChangeRequest = contract.ChangeRequest,
                    IsVisibleInTimeline = contract.ShowInTimeline,
                    MissionId = contract.SimulationTemplateId,
                    Title = contract.EventDescription,
                    ExpectedReaction = contract.Comment,
                    LocalNumber = simulationEventNumber,
                    GlobalNumber = simulationEventNumber
                };

                // Runs after the initializer, so joker status alone decides whether the contract's
                // dates are stored on the event.
                SetEventJokerValues(contract, simulationEvent);

                await _simulationEventRepository.AddAsync(simulationEvent);
                // The commit comes before the notification and the synchronization event, which
                // read Id, SiteId and DateCreated from the saved entity.
                await scope.CommitAsync();
                await _changeNotifier.Notify(new StorybookChangeEvent
                    { ActionType = ActionTypeEnum.Add, MissionId = contract.SimulationTemplateId });


                var eventContract = new BaseSynchronizationCreateContract<SyncSimulationEntityContract<SimulationEvent>>(
                    SyncSimulationEntityContract<SimulationEvent>.FromEntity(simulationEvent,
                        SyncSimulationItemTypeEnum.Event), simulationEvent.DateCreated);

                var syncEvent = new BaseMissionSynchronizationEvent(
                    SynchronizationEventType.Mission_SimulationEntity_Add,
                    SynchronizationEventCategory.Mission_SimulationEntity,
                    simulationEvent.MissionId,
                    eventContract,
                    simulationEvent.Id,
                    simulationEvent.SiteId);

                await _synchronizationEventEmitterService.EmitEvent(syncEvent);

                // A new success contract is returned here rather than the scheduler's result.
                return new SetSimulationEventDateResultContract { Success = true };
            }

            // Reached only when the scheduler rejected the dates; any writes made in the scope are
            // undone and the scheduler's result is passed back.
            await scope.RollbackAsync();

            return result;
        }
        finally
        {
            scope?.Dispose();
            //ensure that the semaphore will always be released
            semaphoreSlim.Release();
        }
    }

    /// <summary>
    /// A joker event is stored without dates even when the contract supplied them. Any other event,
    /// including one whose Priority is null, copies both dates as given, and either may be null.
    /// </summary>
    private void SetEventJokerValues(AddSimulationEventContract contract, SimulationEvent eventItem)
    {
        if (contract.Priority is { IsJoker: true })
        {
            eventItem.StartDate = null;
            eventItem.EndDate = null;
            eventItem.IsJoker = true;
        }
        else
        {
            eventItem.StartDate = contract.StartEventDateTime;
            eventItem.EndDate = contract.EndEventDateTime;
            eventItem.IsJoker = false;
        }
    }
    
    /// <summary>
    /// Counts the template's events through the repository and turns that count into the next
    /// letter code.
    /// </summary>
    private async Task<string> GetEventLocalNumber(Guid simulationMissionId)
    {
        // The caller holds the static semaphore until the new event is committed, which serialises
        // numbering across all instances in this process only.
        var storybookEventsQuery = _simulationEventRepository.GetMany(e => e.MissionId == simulationMissionId);
        return GetNextLocalNumber(await storybookEventsQuery.CountAsync());
    }
    /// <summary>
    /// Turns a zero-based count into letters like spreadsheet column names, a base-26 code with no
    /// zero digit: 0 gives A, 25 gives Z, 26 gives AA, 27 gives AB, 701 gives ZZ and 702 gives AAA.
    /// </summary>
    public string GetNextLocalNumber(int simulationEventsCount)
    {
        // The last letter is the remainder modulo 26 added to 65, the character code of A.
        var nextLetter = Convert.ToString((char)(65 + simulationEventsCount % 26));

        while (simulationEventsCount >= 26)
        {
            // Subtracting one after the division is what removes the zero digit. For 26, 26 / 26 -
            // 1 = 0 puts an A in front of the A, giving AA, where plain base 26 would give BA.
            simulationEventsCount = (simulationEventsCount / 26) - 1;
            nextLetter = Convert.ToString((char)(65 + simulationEventsCount % 26)) + nextLetter;
        }

        return nextLetter;
    }


    /// <summary>
    /// Unlike events, information adds take no semaphore and always call the scheduler. A missing
    /// date is sent as default(DateTime), and that same default becomes the planned date.
    /// </summary>
    public async Task<SetSimulationInformationDateResultContract> AddInformation(AddSimulationInformationContract contract)
    {
        var scope = _dataContextProvider.CreateTransactionScope();
        try
        {
            var result = await _simulationSchedulerService.SetInformationDate(new SetSimulationInformationDateContract
            {
                MissionId = contract.SimulationTemplateId,
                Date = contract.InformationDateTime.GetValueOrDefault(),
                Id = Guid.Empty,
                ConfirmedValidationResults = contract.ConfirmedValidationResults
            });
            if (result.Success)
            {
                var simulationInformation = new SimulationInformation
                {
                    Color = contract.Color?.Value,
                    ChangeRequest = contract.ChangeRequest,
                    MissionId = contract.SimulationTemplateId,
                    Title = contract.Information,
                    PlannedDate = contract.InformationDateTime.GetValueOrDefault()
                };
                
                await _simulationInformationRepository.AddAsync(simulationInformation);
                // As with events, the commit precedes the notification and the synchronization
                // event built from the saved entity.
                await scope.CommitAsync();
                await _changeNotifier.Notify(new StorybookChangeEvent
                    { ActionType = ActionTypeEnum.Add, MissionId = contract.SimulationTemplateId });


                var eventContract =
                    new BaseSynchronizationCreateContract<SyncSimulationEntityContract<SimulationInformation>>(
                        SyncSimulationEntityContract<SimulationInformation>.FromEntity(simulationInformation,
                            SyncSimulationItemTypeEnum.Information), simulationInformation.DateCreated);

                var syncEvent = new BaseMissionSynchronizationEvent(
                    SynchronizationEventType.Mission_SimulationEntity_Add,
                    SynchronizationEventCategory.Mission_SimulationEntity,
                    simulationInformation.MissionId,
                    eventContract,
                    simulationInformation.Id,
                    simulationInformation.SiteId);

                await _synchronizationEventEmitterService.EmitEvent(syncEvent);

                return new SetSimulationInformationDateResultContract { Success = true };
            }

            await scope.RollbackAsync();

            return result;
        }
        finally
        {
            scope?.Dispose();
        }
    }

    /// <summary>
    /// The current session and user are read before the scope opens; the session is assumed
    /// present, and the user's id and name are later handed to the attachment service.
    /// </summary>
    public async Task<SetSimulationMessageDateResultContract> AddMessage(AddSimulationMessageContract contract)
    {
        var userSession = await _userSessionManager.GetCurrentUserSession();
        var user = await _userService.GetByIdAsync(userSession!.UserId);
        
        var scope = _dataContextProvider.CreateTransactionScope();
        try
        {
            var result = new SetSimulationMessageDateResultContract{ Success = true };
            // The scheduler checks a message only when it has a date and a message type with a
            // non-empty id; otherwise the add goes ahead with a success result.
            if (contract.MessageDateTime.HasValue && contract.MessageType != null && contract.MessageType.Id != Guid.Empty)
            {
                result = await _simulationSchedulerService.SetMessageDate(new SetSimulationMessageDateContract
                {
                    MissionId = contract.SimulationTemplateId,
                    Date = contract.MessageDateTime.GetValueOrDefault(),
                    Id = Guid.Empty,
                    IsMessageDeployment = true,
                    ConfirmedValidationResults = contract.ConfirmedValidationResults,
                    EventId = contract.EventId
                });
            } 
               
            if (result.Success)
            {
                // A null Priority makes the message a non-joker, and sender and receiver are
                // resolved through the subservice, which gets null DTOs when the contract has
                // none.
                var simulationMessage = new SimulationMessage
                {
                    ChangeRequest = contract.ChangeRequest,
                    Color = contract.Color?.Value,
                    IsCompleted = contract.Completed,
                    IsJoker = contract.Priority?.IsJoker ?? false,
                    SimulationEventId = contract.EventId,
                    IsVisibleInTimeline = contract.ShowInTimeline,
                    MessageTypeId = contract.MessageType.Id,
                    MessageSubTypeId = contract.MessageSubTypeId,
                    MissionId = contract.SimulationTemplateId,
                    ResponsibleRoleId = contract.ResponsibleRoleId,
                    Priority = GetPriority(contract),
                    Receiver = await _simulationTemplateItemSubservice.GetReceiver(contract.Receiver?.ToDto()),
                    Sender = await _simulationTemplateItemSubservice.GetSender(contract.Sender?.ToDto()),
                    Title = contract.Headline,
                    Text1 = contract.Text1,
                    Text2 = contract.Text2,
                    Text3 = contract.Text3,
                    TransportWay = contract.TransportWay,
                    PlannedDate = contract.MessageDateTime,
                    ExpectedReaction = contract.Comment
                };
                
                // Longitude, latitude and address reach the entity together as one GeoLocation.
                simulationMessage.SetMapPosition(new GeoLocation(contract.MapLongitude, contract.MapLatitude, contract.MapAddress));

                // Updates the linked event from the message's date, its timeline flag and the
                // not-used and joker flags of the priority; both flags are false when Priority is
                // null.
                await _simulationTemplateItemSubservice.SetEventValuesForMessage(contract.EventId,
                    contract.ShowInTimeline,
                    contract.MessageDateTime,
                    contract.Priority != null && contract.Priority.NotUsed,
                    contract.Priority != null && contract.Priority.IsJoker);
                
                await _simulationMessageRepository.AddAsync(simulationMessage);

                // Unlike the other adds, the synchronization event and the attachments are handled
                // before the commit, so an exception from either skips CommitAsync and the scope
                // is disposed without committing.
                var eventContract =
                    new BaseSynchronizationCreateContract<SyncSimulationEntityContract<SimulationMessage>>(
                        SyncSimulationEntityContract<SimulationMessage>.FromEntity(simulationMessage,
                            SyncSimulationItemTypeEnum.Message), simulationMessage.DateCreated);

                var syncEvent = new BaseMissionSynchronizationEvent(
                    SynchronizationEventType.Mission_SimulationEntity_Add,
                    SynchronizationEventCategory.Mission_SimulationEntity,
                    simulationMessage.MissionId,
                    eventContract,
                    simulationMessage.Id,
                    simulationMessage.SiteId);

                await _synchronizationEventEmitterService.EmitEvent(syncEvent);

                // Attachments are stored under the new message's id and site, together with the
                // current user's id and name.
                await _simulationMessageAttachmentService.Add(simulationMessage.Id,
                    contract.DocumentArchiveFilesId,
                    contract.Files,
                    null,
                    user.Id,
                    user.Name,
                    simulationMessage.SiteId);

                await scope.CommitAsync();
                await _changeNotifier.Notify(new StorybookChangeEvent
                    { ActionType = ActionTypeEnum.Add, MissionId = contract.SimulationTemplateId });

                // Only the message add returns the new entity's id to the caller.
                return new SetSimulationMessageDateResultContract { Success = true, Id = simulationMessage.Id };
            }

            await scope.RollbackAsync();

            return result;
        }
        finally
        {
            scope?.Dispose();
        }
    }

    /// <summary>
    /// A dated message with a positive priority keeps that value, a dated message with no or zero
    /// priority becomes Low, and an undated message gets null.
    /// </summary>
    private MessagePriorityEnum? GetPriority(AddSimulationMessageContract contract)
    {
        if (contract.MessageDateTime.HasValue &&
            contract.Priority is { Value: > 0 })
        {
            return (MessagePriorityEnum?)contract.Priority?.Value;
        }

        if (contract.MessageDateTime.HasValue &&
            (contract.Priority is null || contract.Priority.Value == 0))
        {
            return MessagePriorityEnum.Low;
        }

        return default;
    }
}
