/*
 * Applies synchronized landmark object equipment add, edit and delete events through the equipment
 * service. HandleEvent and ResolveEvent each open a scope for the event's session, run the base
 * step, and then dispatch to the base class's HandleSingleOperation or ResolveSingleOperation. Add
 * uses a create contract, edit uses an update contract, and delete uses a delete contract. During
 * resolution, add selects DateCreated, edit selects DateModified, and delete passes no selector.
 * Unknown event types are ignored by HandleEvent, and ResolveEvent returns false for them.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using Dto.ObjectManagement;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Services.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;


namespace Services.Synchronization.Handlers;

/// <summary>
/// The repository given to the base class backs the CheckExistence call used before adding.
/// </summary>
public class LandmarkObjectEquipmentSynchronizationEventHandler : BaseEntitySynchronizationEventHandler<LandmarkObjectEquipment>, ISynchronizationEventHandler
{
    private readonly ILandmarkObjectEquipmentService service;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.LandmarkObjectEquipment;

    public LandmarkObjectEquipmentSynchronizationEventHandler(ILandmarkObjectEquipmentService service,
    IRepository<LandmarkObjectEquipment> repository, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) 
        : base(repository)
    {
        this.service = service;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }


    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        using (this.synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            await base.HandleEvent(currentEvent);
            switch (currentEvent.EventType)
            {
                // Add omits the trailing true argument that the edit and delete cases pass to
                // HandleSingleOperation.
                case SynchronizationEventType.LandmarkObject_Equipment_Add:
                    await this.HandleSingleOperation<BaseSynchronizationCreateContract<AddEditLandmarkObjectEquipmentContract>>(currentEvent, async (contract) => { await this.HandleCreate(currentEvent, contract); });
                    break;
                case SynchronizationEventType.LandmarkObject_Equipment_Edit:
                    await this.HandleSingleOperation<BaseSynchronizationUpdateContract<AddEditLandmarkObjectEquipmentContract>>(currentEvent, async (contract) => { await this.HandleEdit(contract); }, true);
                    break;
                case SynchronizationEventType.LandmarkObject_Equipment_Delete:
                    await this.HandleSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, async (contract) => { await this.HandleDelete(currentEvent, contract); }, true);
                    break;
            }
        }
    }

    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using (this.synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            await base.ResolveEvent(currentEvent);
            return currentEvent.EventType switch
            {
                SynchronizationEventType.LandmarkObject_Equipment_Add => await this.ResolveSingleOperation<BaseSynchronizationCreateContract<AddEditLandmarkObjectEquipmentContract>>(currentEvent, (a) => a.DateCreated, async (contract) =>
               {
                   await this.HandleCreate(currentEvent, contract);
               }),
                SynchronizationEventType.LandmarkObject_Equipment_Edit => await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<AddEditLandmarkObjectEquipmentContract>>(currentEvent, (a) => a.DateModified, async (contract) =>
               {
                   await this.HandleEdit(contract);
               }, true),
                SynchronizationEventType.LandmarkObject_Equipment_Delete => await this.ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, null, async (contract) =>
               {
                   await this.HandleDelete(currentEvent, contract);
               }, true),
                _ => false
            };
        }
    }



    private async Task HandleCreate(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<AddEditLandmarkObjectEquipmentContract> contract)
    {
        // Key! with Value throws if the event has no key. An existing row makes a replayed add a
        // no-op.
        var exsist = await this.CheckExistence(currentEvent.Key!.Value, true);
        if (!exsist)
            await this.service.Add(contract.Contract);
    }

    private async Task HandleEdit(BaseSynchronizationUpdateContract<AddEditLandmarkObjectEquipmentContract> contract)
    {
        // Edit performs no local existence check before calling the service.
        await this.service.Edit(contract.Contract);
    }

    private async Task HandleDelete(BaseSynchronizationEvent currentEvent, BaseSynchronizationDeleteContract contract)
    {
        // Delete uses the event key; the delete contract is accepted for the callback signature
        // but not read.
        await this.service.Delete(currentEvent.Key.Value);
    }
}
