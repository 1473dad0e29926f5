/*
 * Keeps one active weather record per mission, where a record counts as active while its
 * DeleteDate is empty, and passes each change on to other parties. Get reads the record for the
 * mission in the current user session. AddOrUpdate inserts or overwrites the record, emits a
 * mission synchronization event and then notifies clients. Delete stamps DeleteDate and emits a
 * delete event. SendChangeRequestToTemplate, inside one transaction scope, appends change-request
 * text from a mission's records onto the records they were copied from.
 */
using Common.Enums.EntityEnums;
using Common.Extensions;
using Contracts.Mission.SimulationEntities;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using Enums;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Framework.Exceptions;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Simulation;

internal class SimulationWeatherService(IRepository<SimulationWeather> simulationWeatherRepository,
                                        IUserSessionManager userSessionManager,
                                        IDataContextProvider<DataEntitiesContext> dataContextProvider,
                                        IStorybookService storybookService,
                                        ISynchronizationEventEmitterService synchronizationEventEmitterService,
                                        ISimulationWeatherChangeClientNotifier simulationWeatherChangeClientNotifier) 
    : ISimulationWeatherService
{
    public async Task<SimulationWeatherContract> Get()
    {
        var userSession = await userSessionManager.GetCurrentUserSession();
        // Reading Value on a null CurrentMissionId throws InvalidOperationException, so Get needs
        // a session that has a mission selected.
        var missionId = userSession.CurrentMissionId!.Value;

        // Soft-deleted rows stay in the table, so the DeleteDate filter is what limits the search
        // to the active record.
        var entity = await simulationWeatherRepository
            .GetFirstOrDefaultAsync(x => x.MissionId == missionId && !x.DeleteDate.HasValue);

        // A missing record raises ObjectNotFoundException instead of returning null.
        if (entity == null)
            throw new ObjectNotFoundException(nameof(SimulationWeather));

        var record = new SimulationWeatherContract
        {
            MissionId = missionId,
            ChangeRequest = entity.ChangeRequest,
            WeatherSettingsJson = entity.WeatherSettingsJson
        };

        return record;
    }

    public async Task<OperationResultContract> AddOrUpdate(SimulationWeatherContract contract)
    {
        if (contract == null)
            throw new ArgumentNullException(nameof(SimulationWeatherContract));

        // This lookup uses the mission id from the contract, not the session's mission as Get
        // does.
        var entity = await simulationWeatherRepository
            .GetFirstOrDefaultAsync(x => x.MissionId == contract.MissionId && !x.DeleteDate.HasValue);

        // The returned id comes from AddAsync for a new row and from the existing entity on
        // update.
        var id = Guid.Empty;
        if (entity == null)
        {
            entity = new SimulationWeather
            {
                ChangeRequest = contract.ChangeRequest,
                DeleteDate = null,
                MissionId = contract.MissionId,
                WeatherSettingsJson = contract.WeatherSettingsJson
            };

            id = await simulationWeatherRepository.AddAsync(entity);
        }
        else
        {
            entity.WeatherSettingsJson = contract.WeatherSettingsJson;
            entity.ChangeRequest = contract.ChangeRequest;

            await simulationWeatherRepository.UpdateAsync(entity);
            id = entity.Id;
        }

        // The event carries the whole entity and its DateCreated. It uses the Add event type on
        // both the insert and the update path.
        var eventContract = new BaseSynchronizationCreateContract<SyncSimulationEntityContract<SimulationWeather>>(
            SyncSimulationEntityContract<SimulationWeather>.FromEntity(entity, SyncSimulationItemTypeEnum.Weather),
            entity.DateCreated);

        var syncEvent = new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SimulationEntity_Add,
                                                            SynchronizationEventCategory.Mission_SimulationEntity,
                                                            entity.MissionId,
                                                            eventContract,
                                                            entity.Id,
                                                            entity.SiteId);
        await synchronizationEventEmitterService.EmitEvent(syncEvent);
        
        // Clients are notified only after the sync event is emitted. They receive the values from
        // the contract, always as an Update action.
        await NotifyClients(contract.MissionId, contract.ChangeRequest, contract.WeatherSettingsJson);

        return new OperationResultContract(true, id.ToString());
    }

    public async Task<OperationResultContract> Delete(Guid missionId)
    {
        var entity = await simulationWeatherRepository
            .GetFirstOrDefaultAsync(x => x.MissionId == missionId && !x.DeleteDate.HasValue);

        // With no active record, Delete reports success with an empty message and emits no event,
        // so repeated calls are harmless.
        if (entity == null) 
            return new OperationResultContract(true, "");

        // This is a soft delete. Afterwards Get throws, and AddOrUpdate creates a new row instead
        // of reviving this one.
        entity.DeleteDate = DateTime.UtcNow;
        await simulationWeatherRepository.UpdateAsync(entity);

        // The delete payload carries only the removed id, wrapped in a one-element list.
        var syncContract = new SyncSimulationEntityContract<ListIdsContract>
        {
            Contract = new ListIdsContract { Ids = [entity.Id] },
            SimulationEntityType = SyncSimulationItemTypeEnum.Weather
        };
        
        var syncEvent = new BaseMissionSynchronizationEvent(
            SynchronizationEventType.Mission_SimulationEntity_Delete,
            SynchronizationEventCategory.Mission_SimulationEntity, missionId, syncContract, 
            entity.Id,entity.SiteId);

        await synchronizationEventEmitterService.EmitEvent(syncEvent);

        return new OperationResultContract(true, "");
    }
    
    public async Task SendChangeRequestToTemplate(Guid missionId, string userName)
    {
        // All template updates below are committed together at CommitAsync at the end of the
        // method.
        using var scope = dataContextProvider.CreateTransactionScope();

        // Every weather row is loaded as a possible template, including soft-deleted rows and rows
        // of other missions.
        var dbItemsTemplate = await simulationWeatherRepository
            .GetAll()
            .ToListAsync();

        // Only this mission's rows that have change-request text and a source link take part.
        var dbItemsMain = await simulationWeatherRepository
            .GetMany(x => x.MissionId == missionId
                          && !string.IsNullOrEmpty(x.ChangeRequest)
                          && x.SourceSimulationWeatherIdValue.HasValue)
            .ToListAsync();

        // This is an inner join on the template Id cast to Guid?, so it matches the nullable
        // source link. A mission row whose source id matches no loaded row is dropped. If two
        // mission rows point to the same template, both texts get appended to it in turn.
        var dbItems = dbItemsTemplate
            .Join(dbItemsMain,
                  itemTemplate => (Guid?)itemTemplate.Id,
                  item => item.SourceSimulationWeatherIdValue,
                  (itemTemplate, item) => new { ItemTemplate = itemTemplate, Item = item });

        foreach (var dbItem in dbItems)
        {
            var changeRequest = storybookService.GetChangeRequestTextToSendToTemplate(userName, dbItem.Item.ChangeRequest);

            // For example, a template with "A" and a new text "B" ends up as "A\n\nB". An empty
            // template simply takes "B".
            dbItem.ItemTemplate.ChangeRequest = dbItem.ItemTemplate.ChangeRequest.IsNullOrEmpty() ? changeRequest
                                                                                                  : dbItem.ItemTemplate.ChangeRequest + "\n\n" + changeRequest;

            simulationWeatherRepository.Update(dbItem.ItemTemplate);
        }

        await scope.CommitAsync();
    }
    
    /// <summary>
    /// Wraps the weather values into a SimulationWeatherChangeEvent for the client notifier.
    /// </summary>
    private async Task NotifyClients(Guid missionId, string changeRequest, string weatherSettingsJson)
    {
        var notification = new SimulationWeatherChangeEvent
        {
            ActionType = ActionTypeEnum.Update,
            MissionId = missionId,
            ChangeRequest = changeRequest,
            WeatherSettingsJson = weatherSettingsJson
        };
        
        await simulationWeatherChangeClientNotifier.Notify(notification);
    }
}
