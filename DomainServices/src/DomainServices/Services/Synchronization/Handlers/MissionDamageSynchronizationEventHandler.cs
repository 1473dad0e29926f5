/*
 * Applies synchronized mission damage events (create, edit and delete) through the damages
 * service. HandleEvent and ResolveEvent both open a handler scope on the event's session and call
 * the base class first. They then choose the contract type by event type and pass the base helper
 * a callback that ends in one of the three private methods. Create and edit write the event key
 * into the payload before calling the service, while delete sends only the key and the deletion
 * date. Other event types do nothing in HandleEvent and return false from ResolveEvent.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Mission.Damages;

namespace DomainServices.Services.Synchronization.Handlers;

public class MissionDamageSynchronizationEventHandler : BaseMissionSynchronizationEventHandler<Damage>,
    IMissionSynchronizationEventHandler
{
    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.Mission_Damage;

    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
    private readonly IDamagesService damagesService;

    public MissionDamageSynchronizationEventHandler(IDamagesService damagesService,
        IRepository<Damage> damagesRepository, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(damagesRepository)
    {
        this.damagesService = damagesService;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // The scope lives until the method returns, so it covers the base call and whichever
        // service call the switch triggers.
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);
        await base.HandleEvent(currentEvent);
        switch (currentEvent.EventType)
        {
            case SynchronizationEventType.Mission_Damage_Create:
                await HandleSingleOperation<BaseSynchronizationCreateContract<AddDamageContract>>(
                    currentEvent, async contract =>
                    {
                        await HandleDamageCreate(currentEvent, contract);
                    }, false);
                break;
            case SynchronizationEventType.Mission_Damage_Edit:
                await HandleSingleOperation<BaseSynchronizationUpdateContract<AddDamageContract>>(
                    currentEvent, async contract =>
                    {
                        await HandleDamageEdit(currentEvent, contract);
                    }, true);
                break;
            case SynchronizationEventType.Mission_Damage_Delete:
                // Delete uses the non-generic delete contract, which wraps no damage payload; only
                // its DateDeleted is read.
                await HandleSingleOperation<BaseSynchronizationDeleteContract>(
                    currentEvent, async contract =>
                    {
                        await HandleDamageDelete(currentEvent, contract);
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
            SynchronizationEventType.Mission_Damage_Create => await ResolveSingleOperation<
                BaseSynchronizationCreateContract<AddDamageContract>>(currentEvent, null, async contract =>
            {
                await HandleDamageCreate(currentEvent, contract);
            }, false),
            SynchronizationEventType.Mission_Damage_Edit => await ResolveSingleOperation<
                BaseSynchronizationUpdateContract<AddDamageContract>>(currentEvent, updateContract => updateContract.DateModified, async contract =>
            {
                await HandleDamageEdit(currentEvent, contract);
            }, true),
            SynchronizationEventType.Mission_Damage_Delete => await ResolveSingleOperation<
                BaseSynchronizationDeleteContract>(currentEvent, null, async contract =>
            {
                await HandleDamageDelete(currentEvent, contract);
            }, true),
            _ => false,
        };
    }

    private async Task HandleDamageCreate(BaseSynchronizationEvent currentEvent,
        BaseSynchronizationCreateContract<AddDamageContract> contract)
    {
        // The event key overrides the payload Id, and this throws if the event carries no key.
        contract.Contract.Id = currentEvent.Key!.Value;
        await damagesService.AddDamage(contract.Contract, contract.DateCreated);
    }

    private async Task HandleDamageEdit(BaseSynchronizationEvent currentEvent,
        BaseSynchronizationUpdateContract<AddDamageContract> contract)
    {
        contract.Contract.Id = currentEvent.Key!.Value;
        // The same key is written into the payload and also passed as the damage to update, along
        // with the edit's modification date.
        await damagesService.UpdateDamage(currentEvent.Key.Value, contract.Contract, contract.DateModified);
    }

    private async Task HandleDamageDelete(BaseSynchronizationEvent currentEvent,
        BaseSynchronizationDeleteContract contract)
    {
        // Deletion targets the damage identified by the event key and uses the contract's
        // DateDeleted as the deletion time.
        await damagesService.RemoveDamage(currentEvent.Key!.Value, contract.DateDeleted);
    }
}
