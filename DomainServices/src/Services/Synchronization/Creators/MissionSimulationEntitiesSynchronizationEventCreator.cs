/*
 * Builds the synchronization events that replay a mission's simulation data: timers, simulation
 * events, information items, messages and weather. Each of the five repositories is queried
 * untracked for the mission. When dateFrom is given, only rows created at or after that moment are
 * kept. Each loaded row is wrapped in a SyncSimulationEntityContract tagged with its item type,
 * then in a create contract stamped with the row's DateCreated. It is emitted as a
 * Mission_SimulationEntity_Edit event carrying the row's Id and SiteId. The events come out
 * grouped by kind in a fixed sequence: timers, events, information, messages, weather.
 */
using Common.Enums.EntityEnums;
using Contracts.Mission.SimulationEntities;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Services.Synchronization.Creators;

using Enums;

/// <summary>
/// Order is 10, which is lower than the special-equipment creator's 150. Where creators are sorted
/// by Order, simulation entities are placed before equipment.
/// </summary>
public class MissionSimulationEntitiesSynchronizationEventCreator : ISynchronizationMissionEventCreator
{
    /// <summary>
    /// One read-only repository per simulation entity kind. Each is used only to query rows of the
    /// requested mission.
    /// </summary>
    private readonly IRepository<SimulationEvent> _eventsRepository;
    private readonly IRepository<SimulationInformation> _infosRepository;
    private readonly IRepository<SimulationWeather> _weatherRepository;
    private readonly IRepository<SimulationMessage> _messageRepository;
    private readonly IRepository<SimulationTimer> _timerRepository;

    public MissionSimulationEntitiesSynchronizationEventCreator(
        IMasterEventStorage eventsProvider,
        IRepository<SimulationEvent> eventsRepository,
        IRepository<SimulationInformation> infosRepository,
        IRepository<SimulationWeather> weatherRepository,
        IRepository<SimulationMessage> messageRepository,
        IRepository<SimulationTimer> timerRepository
    )
    {
        _eventsRepository = eventsRepository;
        _infosRepository = infosRepository;
        _weatherRepository = weatherRepository;
        _messageRepository = messageRepository;
        _timerRepository = timerRepository;
    }

    /// <summary>
    /// Explicit interface implementation, so Order is reachable only through an
    /// ISynchronizationEventCreator reference and not through this class.
    /// </summary>
    int ISynchronizationEventCreator.Order
        => 10;

    /// <summary>
    /// The result lists all rows of the mission when dateFrom is null. For example, with dateFrom
    /// at 10:00, a row created exactly at 10:00 is included because the comparison is &gt;=. The
    /// result is empty when the mission has no simulation rows. The forExport flag is not read in
    /// this method.
    /// </summary>
    public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom, bool forExport = false)
    {
        var result = new List<BaseMissionSynchronizationEvent>();
        // AsNoTracking keeps these read-only rows out of the context's change tracker. In-memory
        // edits made later, such as clearing MessageId, are therefore not picked up as pending
        // changes.
        var queryableEvents = _eventsRepository.GetMany(e => e.MissionId == missionId).AsNoTracking();
        var queryableInfos = _infosRepository.GetMany(i => i.MissionId == missionId).AsNoTracking();
        var queryableWeather = _weatherRepository.GetMany(i => i.MissionId == missionId).AsNoTracking();
        var queryableTimer = _timerRepository.GetMany(i => i.MissionId == missionId).AsNoTracking();
        // Sender, Receiver and Attachments are eagerly loaded, so the message contract is built
        // from a message that already holds its related data.
        var queryableMessages = _messageRepository.GetMany(m => m.MissionId == missionId)
                                                  .Include(m => m.Sender)
                                                  .Include(m => m.Receiver)
                                                  .Include(m => m.Attachments)
                                                  .AsNoTracking();

        // Filtering is applied to the still-unexecuted queries, so the date condition runs in the
        // database rather than after loading.
        if (dateFrom.HasValue)
        {
            queryableEvents = queryableEvents.Where(e => e.DateCreated >= dateFrom.Value);
            queryableInfos = queryableInfos.Where(i => i.DateCreated >= dateFrom.Value);
            queryableMessages = queryableMessages.Where(m => m.DateCreated >= dateFrom.Value);
            queryableWeather = queryableWeather.Where(m => m.DateCreated >= dateFrom.Value);
            queryableTimer = queryableTimer.Where(m => m.DateCreated >= dateFrom.Value);
        }

        // Each query is awaited in turn. Only the date filter and mission id restrict what is
        // loaded; no ordering is applied within a kind.
        var events = await queryableEvents.ToListAsync();
        var infos = await queryableInfos.ToListAsync();
        var messages = await queryableMessages.ToListAsync();
        var weathers = await queryableWeather.ToListAsync();
        var timers = await queryableTimer.ToListAsync();

        foreach (var simulationTimer in timers)
        {
            var timerItem = SyncSimulationEntityContract<SimulationTimer>.FromEntity(simulationTimer,
                                                                                     SyncSimulationItemTypeEnum.Timer);

            var creationTimerContract = new BaseSynchronizationCreateContract<SyncSimulationEntityContract<SimulationTimer>>(timerItem, simulationTimer.DateCreated);

            // Every simulation kind uses the same Edit event type and category, even though the
            // payload is a create contract. The SyncSimulationItemTypeEnum tag inside the item is
            // what distinguishes timers, events, information, messages and weather.
            result.Add(new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SimulationEntity_Edit,
                                                           SynchronizationEventCategory.Mission_SimulationEntity,
                                                           missionId,
                                                           creationTimerContract,
                                                           simulationTimer.Id,
                                                           simulationTimer.SiteId));
        }

        foreach (var simulationEvent in events)
        {
            var eventItem = SyncSimulationEntityContract<SimulationEvent>.FromEntity(simulationEvent,
                                                                                     SyncSimulationItemTypeEnum.Event);

            var creationEventContract = new BaseSynchronizationCreateContract<SyncSimulationEntityContract<SimulationEvent>>(eventItem, simulationEvent.DateCreated);

            result.Add(new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SimulationEntity_Edit,
                                                           SynchronizationEventCategory.Mission_SimulationEntity,
                                                           missionId,
                                                           creationEventContract,
                                                           simulationEvent.Id,
                                                           simulationEvent.SiteId));
        }

        foreach (var info in infos)
        {
            var infoItem = SyncSimulationEntityContract<SimulationInformation>.FromEntity(info,
                                                                                          SyncSimulationItemTypeEnum.Information);

            var creationInformationContract = new BaseSynchronizationCreateContract<SyncSimulationEntityContract<SimulationInformation>>(infoItem, info.DateCreated);

            result.Add(new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SimulationEntity_Edit,
                                                           SynchronizationEventCategory.Mission_SimulationEntity,
                                                           missionId,
                                                           creationInformationContract,
                                                           info.Id,
                                                           info.SiteId));
        }

        foreach (var message in messages)
        {
            // Clears MessageId on the loaded message before the contract is built from it, so the
            // emitted message carries a null MessageId.
            message.MessageId = null;

            var messageItem = SyncSimulationEntityContract<SimulationMessage>.FromEntity(message,
                                                                                         SyncSimulationItemTypeEnum.Message);

            var creationMessageContract = new BaseSynchronizationCreateContract<SyncSimulationEntityContract<SimulationMessage>>(messageItem, message.DateCreated);

            result.Add(new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SimulationEntity_Edit,
                                                           SynchronizationEventCategory.Mission_SimulationEntity,
                                                           missionId,
                                                           creationMessageContract,
                                                           message.Id,
                                                           message.SiteId));
        }

        foreach (var simulationWeather in weathers)
        {
            var weatherItem = SyncSimulationEntityContract<SimulationWeather>.FromEntity(simulationWeather, SyncSimulationItemTypeEnum.Weather);

            var weatherContract = new BaseSynchronizationCreateContract<SyncSimulationEntityContract<SimulationWeather>>(weatherItem, simulationWeather.DateCreated);

            result.Add(new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SimulationEntity_Edit,
                                                           SynchronizationEventCategory.Mission_SimulationEntity,
                                                           missionId,
                                                           weatherContract,
                                                           simulationWeather.Id,
                                                           simulationWeather.SiteId));
        }

        // The list is built in loop order, so timers precede simulation events, which precede
        // information items, messages and then weather.
        return result;
    }
}
