/*
 * Replays create, edit and delete events for landmark object hazards onto
 * ILandmarkObjectHazardService. Each public method opens a handler scope for the event's session,
 * awaits the base method, and then selects a typed contract and callback from the event type.
 * HandleEvent and ResolveEvent share the same callbacks, so the resulting change is identical on
 * either path. The event key supplies the hazard id for create and delete, and edit uses the id
 * held in the contract.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationEventType = Common.Enums.EntityEnums.SynchronizationEventType;

namespace DomainServices.Services.Synchronization.Handlers
{
  public class LandmarkObjectHazardSynchronizationEventHandler : BaseEntitySynchronizationEventHandler<LandmarkObjectHazard>, ISynchronizationEventHandler
  {
    private readonly ILandmarkObjectHazardService service;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.LandmarkObjectHazard;


    /// <summary>
    /// Only the base constructor receives the repository, and this class stores just the service
    /// and scope provider.
    /// </summary>
    public LandmarkObjectHazardSynchronizationEventHandler(ILandmarkObjectHazardService service, IRepository<LandmarkObjectHazard> repository, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(repository)
    {
      this.service = service;
      this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
      using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
      {
        await base.HandleEvent(currentEvent);

        // Event types other than the three hazard cases leave the switch untouched after the base
        // handling.
        switch (currentEvent.EventType)
        {
          case SynchronizationEventType.LandmarkObjectHazard_Create:
            // Create turns off the base existence check because HandleCreate checks the key itself
            // and skips the add if a hazard already exists.
            await HandleSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectHazardContract>>(currentEvent, async contract => { await HandleCreate(currentEvent, contract); }, shouldCheckExistence: false);
            break;
          case SynchronizationEventType.LandmarkObjectHazard_Edit:
            // Edit and delete use the default existence flag.
            await HandleSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectHazardContract>>(currentEvent, async contract => { await HandleEdit(contract); });
            break;
          case SynchronizationEventType.LandmarkObjectHazard_Delete:
            await HandleSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, async contract => { await HandleDelete(currentEvent, contract); });
            break;
        }
      }
    }

    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
      using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
      {
        await base.ResolveEvent(currentEvent);

        // The selector argument picks DateCreated for create and DateModified for edit, and is
        // null for delete. The callbacks match HandleEvent's, and an unmatched type returns false.
        return currentEvent.EventType switch
        {
          SynchronizationEventType.LandmarkObjectHazard_Create => await ResolveSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectHazardContract>>(currentEvent, a => a.DateCreated, async contract => { await HandleCreate(currentEvent, contract); }, shouldCheckExistence: false),
          SynchronizationEventType.LandmarkObjectHazard_Edit => await ResolveSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectHazardContract>>(currentEvent, a => a.DateModified, async contract => { await HandleEdit(contract); }),
          SynchronizationEventType.LandmarkObjectHazard_Delete => await ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, null, async contract => { await HandleDelete(currentEvent, contract); }),
          _ => false
        };
      }
    }

    private async Task HandleCreate(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<LandmarkObjectHazardContract> contract)
    {
      // The existence lookup and the creation params both use the event key, so the added hazard
      // gets that key as its id along with the source DateCreated.
      var exsist = await CheckExistence(currentEvent.Key.Value, shouldCheckExistence: true);

      if (!exsist)
        await service.Add(contract.Contract, new SynchronizedEntityCreationParams(currentEvent.Key.Value, contract.DateCreated));
    }

    private async Task HandleEdit(BaseSynchronizationUpdateContract<LandmarkObjectHazardContract> contract)
    {
      // The hazard to update is identified by the contract, and DateModified is passed as
      // SynchronizedEntityModificationParams.
      await service.Edit(contract.Contract, new SynchronizedEntityModificationParams(contract.DateModified));
    }

    private async Task HandleDelete(BaseSynchronizationEvent currentEvent, BaseSynchronizationDeleteContract contract)
    {
      // Deletes the hazard with the event key and forwards the contract's DateDeleted.
      await service.Delete(currentEvent.Key.Value, contract.DateDeleted);
    }
  }
}
