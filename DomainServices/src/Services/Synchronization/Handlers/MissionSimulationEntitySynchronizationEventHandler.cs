/*
 * Applies incoming synchronization events for a mission's simulation entities (timers, weather,
 * messages, events and information) to the local store, and forwards timer start, pause and jump
 * commands to the simulation timer service. HandleEvent and ResolveEvent each open a scope for the
 * event's session, run the matching base method, then use the same switch on the event type to
 * pick a private handler. Add and Edit go through one repository per entity type and are keyed by
 * the event's Key. Delete instead runs set-based deletes on a data context. Event types with no
 * case get only the base processing.
 */
namespace Services.Synchronization.Handlers;

using System;
using System.Linq;
using System.Threading.Tasks;

using Common;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Services.Synchronization.Handlers;

using Microsoft.EntityFrameworkCore;

using Contracts.Mission.SimulationEntities;

using Enums;

public class MissionSimulationEntitySynchronizationEventHandler :
    BaseSynchronizationEventHandler,
    IMissionSynchronizationEventHandler
{
    #region Fields

    /// <summary>
    /// Opened around each dispatch with the event's session and disposed when the using block ends,
    /// so every private handler below runs inside that scope.
    /// </summary>
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
    /// <summary>
    /// One repository per simulation entity type, read and written only by the Add and Edit paths;
    /// the Delete path uses the data context instead.
    /// </summary>
    private readonly IRepository<SimulationEvent> eventsRepository;
    private readonly IRepository<SimulationInformation> infosRepository;
    private readonly IRepository<SimulationWeather> weatherRepository;
    private readonly IRepository<SimulationTimer> timerRepository;
    private readonly IRepository<SimulationMessage> messageRepository;
    /// <summary>
    /// Receives the start, pause and jump commands decoded by the three timer handlers at the end
    /// of the class.
    /// </summary>
    private readonly ISimulationTimerService simulationTimerService;
    /// <summary>
    /// Source of the DataEntitiesContext used only by the Delete path, which disposes it through
    /// await using.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    #endregion

    #region Constructors

    public MissionSimulationEntitySynchronizationEventHandler(
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
        IRepository<SimulationEvent> eventsRepository,
        IRepository<SimulationInformation> infosRepository,
        IRepository<SimulationWeather> weatherRepository,
        IRepository<SimulationTimer> timerRepository,
        IRepository<SimulationMessage> messageRepository,
        ISimulationTimerService simulationTimerService,
        IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        this.eventsRepository = eventsRepository;
        this.infosRepository = infosRepository;
        this.weatherRepository = weatherRepository;
        this.timerRepository = timerRepository;
        this.messageRepository = messageRepository;
        this.simulationTimerService = simulationTimerService;
        this.dataContextProvider = dataContextProvider;

        // EventCategory is get-only, so the constructor is the one place it is set; it is fixed to
        // Mission_SimulationEntity for every instance.
        this.EventCategory = SynchronizationEventCategory.Mission_SimulationEntity;
    }

    #endregion

    #region Properties

    public override SynchronizationEventCategory EventCategory { get; }

    #endregion

    /// <summary>
    /// Runs the base handling first, then decodes the event's Contract according to its EventType
    /// and applies it; any exception from conversion or storage propagates to the caller.
    /// </summary>
    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        using (this.synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            await base.HandleEvent(currentEvent);

            switch (currentEvent.EventType)
            {
                case SynchronizationEventType.Mission_SimulationEntity_Add:
                    await HandleSimulationEntityAdd(currentEvent.Contract, currentEvent.Key);
                    break;

                case SynchronizationEventType.Mission_SimulationEntity_Edit:
                    await HandleSimulationEntityEdit(currentEvent.Contract, currentEvent.Key);
                    break;

                case SynchronizationEventType.Mission_SimulationEntity_Delete:
                    await HandleSimulationEntityDelete(currentEvent.Contract, currentEvent.Key);
                    break;

                case SynchronizationEventType.Mission_Simulation_TimerStart:
                    await this.HandleTimerStart(currentEvent.Contract);
                    break;

                case SynchronizationEventType.Mission_Simulation_TimerPause:
                    await this.HandleTimerPause(currentEvent.Contract);
                    break;

                case SynchronizationEventType.Mission_Simulation_TimerJump:
                    await this.HandleTimerJump(currentEvent.Contract);
                    break;
            }
        }
    }

    /// <summary>
    /// Removes, by Id, every row of the named entity type whose Id is in the contract's list; the
    /// contract wraps a ListIdsContract rather than a create or update contract.
    /// </summary>
    private async Task HandleSimulationEntityDelete(object currentEventContract, Guid? key)
    {
        // The context is disposed when the method returns, after whichever delete has run.
        await using var dbContext = this.dataContextProvider.Get();
        var contract = currentEventContract.ToSpecifiedType<SyncSimulationEntityContract<ListIdsContract>>();

        // Only Weather, Message, Event and Information have cases here, so a Timer delete reaches
        // no branch and changes nothing.
        switch (contract.SimulationEntityType)
        {
            case SyncSimulationItemTypeEnum.Weather:
                // ExecuteDeleteAsync issues a single delete statement in the database without
                // loading the entities or using the change tracker, so entities already tracked
                // elsewhere are not updated; an empty Ids list matches no rows and deletes
                // nothing.
                await dbContext.SimulationWeather
                    .Where(n => contract.Contract.Ids.Contains(n.Id))
                    .ExecuteDeleteAsync();
                break;

            case SyncSimulationItemTypeEnum.Message:
                await dbContext.SimulationMessages
                    .Where(n => contract.Contract.Ids.Contains(n.Id))
                    .ExecuteDeleteAsync();
                break;

            case SyncSimulationItemTypeEnum.Event:
                await dbContext.SimulationEvents
                    .Where(n => contract.Contract.Ids.Contains(n.Id))
                    .ExecuteDeleteAsync();
                break;

            case SyncSimulationItemTypeEnum.Information:
                await dbContext.SimulationInformation
                    .Where(n => contract.Contract.Ids.Contains(n.Id))
                    .ExecuteDeleteAsync();
                break;
        }
    }

    /// <summary>
    /// Overwrites an existing entity with the payload of an update event; the payload is converted
    /// to the entity type named by SimulationEntityType.
    /// </summary>
    private async Task HandleSimulationEntityEdit(object currentEventContract, Guid? key)
    {
        // Without a key there is no Id to match, so the event is ignored.
        if (key == null) return;

        // The payload is nested two levels deep: the update wrapper's Contract is the sync entity
        // contract, and that contract's Contract is the raw entity data.
        var contract = currentEventContract
            .ToSpecifiedType<BaseSynchronizationUpdateContract<SyncSimulationEntityContract<object>>>();

        switch (contract.Contract.SimulationEntityType)
        {
            case SyncSimulationItemTypeEnum.Timer:
                // An edit is applied only when the Id already exists; an edit for an unknown Id is
                // dropped rather than turned into an insert.
                if (this.timerRepository.Any(m => m.Id == key))
                {
                    var timer = contract
                        .Contract.Contract.ToSpecifiedType<SimulationTimer>();
                    // The event key overrides any Id carried in the payload, so the updated row
                    // keeps the key the event was sent with.
                    timer.Id = key.Value;

                    await this.timerRepository.UpdateAsync(timer);
                }
                break;

            case SyncSimulationItemTypeEnum.Weather:
                if (this.weatherRepository.Any(m => m.Id == key))
                {
                    var weather = contract
                        .Contract.Contract.ToSpecifiedType<SimulationWeather>();
                    weather.Id = key.Value;

                    await this.weatherRepository.UpdateAsync(weather);
                }
                break;

            case SyncSimulationItemTypeEnum.Message:
                if (this.messageRepository.Any(m => m.Id == key))
                {
                    var message = contract
                        .Contract.Contract.ToSpecifiedType<SimulationMessage>();
                    message.Id = key.Value;

                    await this.messageRepository.UpdateAsync(message);
                }
                break;

            case SyncSimulationItemTypeEnum.Event:
                if (this.eventsRepository.Any(m => m.Id == key))
                {
                    var simulationEvent = contract
                        .Contract.Contract.ToSpecifiedType<SimulationEvent>();
                    simulationEvent.Id = key.Value;

                    await this.eventsRepository.UpdateAsync(simulationEvent);
                }
                break;

            case SyncSimulationItemTypeEnum.Information:
                if (this.infosRepository.Any(m => m.Id == key))
                {
                    var information = contract
                        .Contract.Contract.ToSpecifiedType<SimulationInformation>();
                    information.Id = key.Value;

                    await this.infosRepository.UpdateAsync(information);
                }
                break;
        }
    }

    /// <summary>
    /// Inserts a new simulation entity from a create event, using the event key as its Id. The
    /// existence check makes it idempotent: if the same Add event with key K arrives twice, the
    /// first pass finds no row with Id K and inserts one, and the second finds it and does nothing.
    /// </summary>
    private async Task HandleSimulationEntityAdd(object currentEventContract, Guid? key)
    {
        // A null key gives no Id to assign, so nothing is inserted.
        if (key == null) return;

        // Same two-level nesting as in the edit path, but with the create wrapper.
        var contract = currentEventContract
            .ToSpecifiedType<BaseSynchronizationCreateContract<SyncSimulationEntityContract<object>>>();

        switch (contract.Contract.SimulationEntityType)
        {
            case SyncSimulationItemTypeEnum.Timer:
                // Inserts only when no entity with this Id exists, so a repeated create never
                // produces a duplicate.
                if (!this.timerRepository.Any(m => m.Id == key))
                {
                    var timer = contract
                        .Contract.Contract.ToSpecifiedType<SimulationTimer>();
                    // The new entity takes the event key as its Id, so every copy that applies
                    // this event stores the same Id.
                    timer.Id = key.Value;

                    await this.timerRepository.AddAsync(timer);
                }
                break;

            case SyncSimulationItemTypeEnum.Weather:
                if (!this.weatherRepository.Any(m => m.Id == key))
                {
                    var weather = contract
                        .Contract.Contract.ToSpecifiedType<SimulationWeather>();
                    weather.Id = key.Value;

                    await this.weatherRepository.AddAsync(weather);
                }
                break;

            case SyncSimulationItemTypeEnum.Message:
                if (!this.messageRepository.Any(m => m.Id == key))
                {
                    var message = contract
                        .Contract.Contract.ToSpecifiedType<SimulationMessage>();
                    message.Id = key.Value;

                    await this.messageRepository.AddAsync(message);
                }
                break;

            case SyncSimulationItemTypeEnum.Event:
                if (!this.eventsRepository.Any(m => m.Id == key))
                {
                    var simulationEvent = contract
                        .Contract.Contract.ToSpecifiedType<SimulationEvent>();
                    simulationEvent.Id = key.Value;

                    await this.eventsRepository.AddAsync(simulationEvent);
                }
                break;

            case SyncSimulationItemTypeEnum.Information:
                if (!this.infosRepository.Any(m => m.Id == key))
                {
                    var information = contract
                        .Contract.Contract.ToSpecifiedType<SimulationInformation>();
                    information.Id = key.Value;

                    await this.infosRepository.AddAsync(information);
                }
                break;
        }
    }

    /// <summary>
    /// Uses the same dispatch as HandleEvent but calls the base ResolveEvent first; both open and
    /// close their own scope.
    /// </summary>
    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using (this.synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            await base.ResolveEvent(currentEvent);

            switch (currentEvent.EventType)
            {
                case SynchronizationEventType.Mission_SimulationEntity_Add:
                    await HandleSimulationEntityAdd(currentEvent.Contract, currentEvent.Key);
                    break;

                case SynchronizationEventType.Mission_SimulationEntity_Edit:
                    await HandleSimulationEntityEdit(currentEvent.Contract, currentEvent.Key);
                    break;

                case SynchronizationEventType.Mission_SimulationEntity_Delete:
                    await HandleSimulationEntityDelete(currentEvent.Contract, currentEvent.Key);
                    break;

                case SynchronizationEventType.Mission_Simulation_TimerStart:
                    await this.HandleTimerStart(currentEvent.Contract);
                    break;

                case SynchronizationEventType.Mission_Simulation_TimerPause:
                    await this.HandleTimerPause(currentEvent.Contract);
                    break;

                case SynchronizationEventType.Mission_Simulation_TimerJump:
                    await this.HandleTimerJump(currentEvent.Contract);
                    break;
            }
        }

        // True is returned for every event type once the dispatch has finished; failures surface
        // only as exceptions.
        return true;
    }

    /// <summary>
    /// Each timer handler decodes a SimulationTimerEventContract and passes its TimerEventDateTime
    /// and MissionId to the matching timer service call; only the operation differs.
    /// </summary>
    private async Task HandleTimerJump(object currentEventContract)
    {
        var contract = currentEventContract.ToSpecifiedType<SimulationTimerEventContract>();
        await this.simulationTimerService.JumpTo(contract.TimerEventDateTime, contract.MissionId);
    }

    private async Task HandleTimerPause(object currentEventContract)
    {
        var contract = currentEventContract.ToSpecifiedType<SimulationTimerEventContract>();
        await this.simulationTimerService.Pause(contract.TimerEventDateTime, contract.MissionId);
    }

    private async Task HandleTimerStart(object currentEventContract)
    {
        var contract = currentEventContract.ToSpecifiedType<SimulationTimerEventContract>();
        await this.simulationTimerService.Start(contract.TimerEventDateTime, contract.MissionId);
    }
}
