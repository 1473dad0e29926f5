/*
 * Deletes one message, information item or event from a simulation template inside a transaction
 * scope, then emits a mission synchronization delete event carrying the deleted id. The item is
 * looked up by both its own id and the template id, and when nothing matches the method returns a
 * failed result without committing. Deleting an event first detaches every message that refers to
 * it. The commit comes only after the synchronization event has been emitted.
 */
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.Mission.SimulationEntities;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Simulation.SimulationTemplate.Delete;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using DomainServices.Interfaces.Synchronization;
using Enums;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.Simulation.SimulationTemplate;

public class SimulationTemplateItemDeleteService : ISimulationTemplateItemDeleteService
{
    private readonly IRepository<SimulationMessage> _simulationMessageRepository;
    private readonly IRepository<SimulationEvent> _simulationEventRepository;
    private readonly IRepository<SimulationInformation> _simulationInformationRepository;
    private readonly ISynchronizationEventEmitterService _synchronizationEventEmitterService;
    /// <summary>
    /// Provides the scope that is committed only at the end of a successful delete and is disposed
    /// on every exit.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;

    public SimulationTemplateItemDeleteService(IRepository<SimulationMessage> simulationMessageRepository,
        IRepository<SimulationEvent> simulationEventRepository,
        IRepository<SimulationInformation> simulationInformationRepository,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        _simulationMessageRepository = simulationMessageRepository;
        _simulationEventRepository = simulationEventRepository;
        _simulationInformationRepository = simulationInformationRepository;
        _synchronizationEventEmitterService = synchronizationEventEmitterService;
        _dataContextProvider = dataContextProvider;
    }

    public async Task<OperationResultContract> DeleteSimulationTemplateItem(
        DeleteSimulationTemplateItemContract contract)
    {
        // Disposed in the finally block; the early failure returns leave it uncommitted.
        var scope = _dataContextProvider.CreateTransactionScope();
        try
        {
            // Starting values that each matched case replaces with the item's own sync type, site
            // and mission.
            var eventType = SyncSimulationItemTypeEnum.Message;
            var siteId = Guid.Empty;
            var missionId = Guid.Empty;

            switch (contract.Type)
            {
                case SimulationItemTypeEnum.Message:
                    eventType = SyncSimulationItemTypeEnum.Message;
                    var messageItem = await _simulationMessageRepository
                        .GetMany(x => x.Id == contract.Id && x.MissionId == contract.SimulationTemplateId)
                        .FirstOrDefaultAsync();

                    // If no item matches both the id and the template, nothing is deleted and a
                    // failure is returned.
                    if (messageItem == null)
                        return new OperationResultContract(false, string.Empty);

                    siteId = messageItem.SiteId;
                    missionId = messageItem.MissionId;
                    await _simulationMessageRepository.DeleteAsync(messageItem!);
                    break;

                case SimulationItemTypeEnum.Information:
                    eventType = SyncSimulationItemTypeEnum.Information;
                    var informationItem = await _simulationInformationRepository
                        .GetMany(x => x.Id == contract.Id && x.MissionId == contract.SimulationTemplateId)
                        .FirstOrDefaultAsync();
                    if (informationItem == null)
                        return new OperationResultContract(false, string.Empty);

                    siteId = informationItem.SiteId;
                    missionId = informationItem.MissionId;
                    await _simulationInformationRepository.DeleteAsync(informationItem!);
                    break;

                case SimulationItemTypeEnum.Event:
                    eventType = SyncSimulationItemTypeEnum.Event;
                    // Messages are unlinked before the event is removed so they survive without a
                    // dangling event reference. If the event id belongs to another template, the
                    // failure below leaves the unlinking uncommitted.
                    await ClearMessagesRelation(contract.Id);
                    var eventItem = await _simulationEventRepository
                        .GetMany(x => x.Id == contract.Id && x.MissionId == contract.SimulationTemplateId)
                        .FirstOrDefaultAsync();
                    if (eventItem == null)
                        return new OperationResultContract(false, string.Empty);

                    siteId = eventItem.SiteId;
                    missionId = eventItem.MissionId;
                    await _simulationEventRepository.DeleteAsync(eventItem!);
                    break;
            }

            // The delete contract lists just the one removed id, tagged with the item type chosen
            // in the switch.
            var syncContract = new SyncSimulationEntityContract<ListIdsContract>
            {
                Contract = new ListIdsContract
                {
                    Ids = new List<Guid> { contract.Id }
                },
                SimulationEntityType = eventType
            };

            // Mission and site come from the deleted entity, while the template id fills the
            // argument where the add service passes the new entity's id.
            var syncEvent = new BaseMissionSynchronizationEvent(
                SynchronizationEventType.Mission_SimulationEntity_Delete,
                SynchronizationEventCategory.Mission_SimulationEntity,
                missionId,
                syncContract,
                contract.SimulationTemplateId,
                siteId);

            await _synchronizationEventEmitterService.EmitEvent(syncEvent);

            // Because the commit follows EmitEvent, an exception from the emitter leaves the
            // delete and any message unlinking uncommitted.
            await scope.CommitAsync();
            return new OperationResultContract();
        }
        finally
        {
            scope?.Dispose();
        }
    }

    /// <summary>
    /// Loads every message whose SimulationEventId equals the given id, without filtering by
    /// template, clears the link on each and saves them all in one UpdateRangeAsync call; an event
    /// with no messages passes an empty list.
    /// </summary>
    private async Task ClearMessagesRelation(Guid eventId)
    {
        var eventMessages = await _simulationMessageRepository.GetMany(m => m.SimulationEventId == eventId)
            .ToListAsync();
        foreach (var eventMessage in eventMessages)
        {
            eventMessage.SimulationEventId = null;
        }

        await _simulationMessageRepository.UpdateRangeAsync(eventMessages);
    }
}
