using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.ObjectManagement.PreventiveFP;
using DomainServices.Interfaces.ObjectManagement;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// Replays preventive fire-protection records from other sites. Only create and edit are handled;
/// any other type does nothing and resolves to false.
/// </summary>
public class LandmarkObjectPreventiveFpSynchronizationEventHandler : BaseEntitySynchronizationEventHandler<LandmarkObjectPreventiveFP>, ISynchronizationEventHandler
{
    private readonly ILandmarkObjectPreventiveFPService service;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.LandmarkObjectPreventiveFP;
    public LandmarkObjectPreventiveFpSynchronizationEventHandler(ILandmarkObjectPreventiveFPService service, 
                                                                 IRepository<LandmarkObjectPreventiveFP> repository, 
                                                                 ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(repository)
    {
        this.service = service;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }
    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // The scope opens before the base call so all work runs in the event's session.
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);

        await base.HandleEvent(currentEvent);
        switch (currentEvent.EventType)
        {
            case SynchronizationEventType.LandmarkObjectPreventiveFP_Create:
                // One contract type serves both create and edit here. The flag is false for create
                // and true for edit.
                await HandleSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectPreventiveFPContract>>(currentEvent, async contract =>
                {
                    await HandleCreate(currentEvent, contract);
                }, false);
                break;
            case SynchronizationEventType.LandmarkObjectPreventiveFP_Edit:
                await HandleSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectPreventiveFPContract>>(currentEvent, async contract =>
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
            SynchronizationEventType.LandmarkObjectPreventiveFP_Create => await ResolveSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectPreventiveFPContract>>(currentEvent, a => a.DateCreated, async contract =>
            {
                await HandleCreate(currentEvent, contract);
            }, false),
            SynchronizationEventType.LandmarkObjectPreventiveFP_Edit => await ResolveSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectPreventiveFPContract>>(currentEvent, a => a.DateModified, async contract =>
            {
                await HandleEdit(contract);
            }),
            _ => false,
        };
    }

    private async Task HandleCreate(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<LandmarkObjectPreventiveFPContract> contract)
    {
        // The create is skipped if the key is already present, which keeps duplicate create events
        // idempotent.
        bool exsist = await CheckExistence(currentEvent.Key.Value, true);
        if (!exsist)
            await service.Add(contract.Contract, new SynchronizedEntityCreationParams(currentEvent.Key.Value, contract.DateCreated));
    }
    private async Task HandleEdit(BaseSynchronizationUpdateContract<LandmarkObjectPreventiveFPContract> contract)
    {
        // This service exposes Update rather than Edit. The remote modification date is kept.
        await service.Update(contract.Contract, new SynchronizedEntityModificationParams(contract.DateModified));
    }
}
