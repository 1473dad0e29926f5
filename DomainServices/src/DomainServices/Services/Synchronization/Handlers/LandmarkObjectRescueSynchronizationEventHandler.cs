using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Contracts.ObjectManagement.Rescue;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.ObjectManagement;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// Replays rescue records for landmark objects from other sites. Only create and edit events are
/// acted on; other types resolve to false.
/// </summary>
public class LandmarkObjectRescueSynchronizationEventHandler : BaseEntitySynchronizationEventHandler<LandmarkObjectRescue>, ISynchronizationEventHandler
{
    private readonly ILandmarkObjectRescueService service;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.LandmarkObjectRescue;
    public LandmarkObjectRescueSynchronizationEventHandler(ILandmarkObjectRescueService service, 
                                                           IRepository<LandmarkObjectRescue> repository, 
                                                           ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(repository)
    {
        this.service = service;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // The scope is opened first so the base handling and the service call use the event's
        // session.
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);

        await base.HandleEvent(currentEvent);
        switch (currentEvent.EventType)
        {
            case SynchronizationEventType.LandmarkObjectRescue_Create:
                // The same add/edit contract is used for both operations. The flag is false for
                // create and true for edit.
                await HandleSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectRescueAddEditContract>>(currentEvent, async contract =>
                {
                    await HandleCreate(currentEvent, contract);
                }, false);
                break;
            case SynchronizationEventType.LandmarkObjectRescue_Edit:
                await HandleSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectRescueAddEditContract>>(currentEvent,async contract =>
                {
                    await HandleEdit(contract);
                }, true);
                break;
        }
    }
    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);

        await base.ResolveEvent(currentEvent);
        return currentEvent.EventType switch
        {
            SynchronizationEventType.LandmarkObjectRescue_Create => await ResolveSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectRescueAddEditContract>>(currentEvent, a => a.DateCreated, async contract =>
            {
                await HandleCreate(currentEvent, contract);
            }, false),
            SynchronizationEventType.LandmarkObjectRescue_Edit => await ResolveSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectRescueAddEditContract>>(currentEvent, a => a.DateModified, async contract =>
            {
                await HandleEdit(contract);
            }),
            _=> false,
        };
    }

    private async Task HandleCreate(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<LandmarkObjectRescueAddEditContract> contract)
    {
        // The key is checked before adding, so a repeated create event does not duplicate the
        // record.
        bool exsist = await CheckExistence(currentEvent.Key.Value, true);
        if (!exsist)
            await service.Add(contract.Contract, new SynchronizedEntityCreationParams(currentEvent.Key.Value, contract.DateCreated));
    }
    private async Task HandleEdit(BaseSynchronizationUpdateContract<LandmarkObjectRescueAddEditContract> contract)
    {
        // The update is applied with the remote modification date so timestamps stay aligned
        // across sites.
        await service.Update(contract.Contract, new SynchronizedEntityModificationParams(contract.DateModified));
    }
}
