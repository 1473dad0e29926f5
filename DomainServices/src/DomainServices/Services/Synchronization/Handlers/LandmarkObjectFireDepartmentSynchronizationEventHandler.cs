/*
 * Replays create, edit and delete events for landmark object fire departments onto
 * ILandmarkObjectFireDepartmentService. HandleEvent and ResolveEvent both wrap their work in a
 * scope for the event's session and call the base method before they dispatch on the event type.
 * The same private callbacks serve both paths, so an event gives the same change whether it is
 * handled or resolved. Create and delete use the event key as the entity id, and edit relies on
 * the id inside the contract.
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
  public class LandmarkObjectFireDepartmentSynchronizationEventHandler : BaseEntitySynchronizationEventHandler<LandmarkObjectFireDepartment>, ISynchronizationEventHandler
  {
    private readonly ILandmarkObjectFireDepartmentService service;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.LandmarkObjectFireDepartment;


    /// <summary>
    /// The repository is handed only to the base constructor, and the service and scope provider
    /// are kept for the dispatch below.
    /// </summary>
    public LandmarkObjectFireDepartmentSynchronizationEventHandler(ILandmarkObjectFireDepartmentService service, IRepository<LandmarkObjectFireDepartment> repository, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(repository)
    {
      this.service = service;
      this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
      using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
      {
        await base.HandleEvent(currentEvent);

        // There is no default case, so an unmatched event type does nothing beyond the base
        // handling.
        switch (currentEvent.EventType)
        {
          case SynchronizationEventType.LandmarkObjectFireDepartment_Create:
            // Passing shouldCheckExistence: false defers the existence check to HandleCreate,
            // which performs it with true so that a repeated create event does not add the
            // department twice.
            await HandleSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectFireDepartmentContract>>(currentEvent, async contract => { await HandleCreate(currentEvent, contract); }, shouldCheckExistence: false);
            break;
          case SynchronizationEventType.LandmarkObjectFireDepartment_Edit:
            // Edit and delete keep the default existence flag.
            await HandleSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectFireDepartmentContract>>(currentEvent, async contract => { await HandleEdit(contract); });
            break;
          case SynchronizationEventType.LandmarkObjectFireDepartment_Delete:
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

        // Create resolves against DateCreated and edit against DateModified, while delete passes
        // null as its date selector. An unknown event type yields false.
        return currentEvent.EventType switch
        {
          SynchronizationEventType.LandmarkObjectFireDepartment_Create => await ResolveSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectFireDepartmentContract>>(currentEvent, a => a.DateCreated, async contract => { await HandleCreate(currentEvent, contract); }, shouldCheckExistence: false),
          SynchronizationEventType.LandmarkObjectFireDepartment_Edit => await ResolveSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectFireDepartmentContract>>(currentEvent, a => a.DateModified, async contract => { await HandleEdit(contract); }),
          SynchronizationEventType.LandmarkObjectFireDepartment_Delete => await ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, null, async contract => { await HandleDelete(currentEvent, contract); }),
          _ => false
        };
      }
    }

    private async Task HandleCreate(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<LandmarkObjectFireDepartmentContract> contract)
    {
      // The event key is checked first and, only when no entity is found, is reused as the new
      // department's id in SynchronizedEntityCreationParams with the source DateCreated.
      var exsist = await CheckExistence(currentEvent.Key.Value, shouldCheckExistence: true);

      if (!exsist)
        await service.Add(contract.Contract, new SynchronizedEntityCreationParams(currentEvent.Key.Value, contract.DateCreated));
    }

    private async Task HandleEdit(BaseSynchronizationUpdateContract<LandmarkObjectFireDepartmentContract> contract)
    {
      // The contract carries the department's identity, and only DateModified is added as
      // SynchronizedEntityModificationParams.
      await service.Edit(contract.Contract, new SynchronizedEntityModificationParams(contract.DateModified));
    }

    private async Task HandleDelete(BaseSynchronizationEvent currentEvent, BaseSynchronizationDeleteContract contract)
    {
      // Removes the department named by the event key, passing on the contract's DateDeleted.
      await service.Delete(currentEvent.Key.Value, contract.DateDeleted);
    }
  }
}
