/*
 * Replays create, edit and delete events for landmark object documents onto
 * ILandmarkObjectDocumentService. HandleEvent and ResolveEvent each open a scope for the event's
 * session, call the base method first, and then choose a typed contract and a callback by event
 * type. Both paths share the same three callbacks, so a handled event and a resolved event apply
 * the same change. Create and delete take the document id from the event key, while edit takes it
 * from the contract.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.ObjectManagement.Documents;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationEventType = Common.Enums.EntityEnums.SynchronizationEventType;

namespace DomainServices.Services.Synchronization.Handlers
{
  public class LandmarkObjectDocumentSynchronizationEventHandler : BaseEntitySynchronizationEventHandler<LandmarkObjectDocument>, ISynchronizationEventHandler
  {
    private readonly ILandmarkObjectDocumentService service;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.LandmarkObjectDocument;


    /// <summary>
    /// The repository is passed only to the base constructor and is not kept by this class.
    /// </summary>
    public LandmarkObjectDocumentSynchronizationEventHandler(ILandmarkObjectDocumentService service, IRepository<LandmarkObjectDocument> repository, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(repository)
    {
      this.service = service;
      this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
      using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
      {
        await base.HandleEvent(currentEvent);

        // An event type other than the three cases below passes through with no change after the
        // base handling.
        switch (currentEvent.EventType)
        {
          case SynchronizationEventType.LandmarkObjectDocument_Create:
            // The base check is turned off for create because HandleCreate runs its own
            // CheckExistence with shouldCheckExistence: true and skips the add when the key is
            // already present.
            await HandleSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectDocumentAddContract>>(currentEvent, async contract => { await HandleCreate(currentEvent, contract); }, shouldCheckExistence: false);
            break;
          case SynchronizationEventType.LandmarkObjectDocument_Edit:
            // Edit and delete leave shouldCheckExistence at its default, unlike create.
            await HandleSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectDocumentEditContract>>(currentEvent, async contract => { await HandleEdit(contract); });
            break;
          case SynchronizationEventType.LandmarkObjectDocument_Delete:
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

        // Each case passes a date selector, DateCreated for create, DateModified for edit and null
        // for delete, along with the same callback HandleEvent uses. Any other event type returns
        // false.
        return currentEvent.EventType switch
        {
          SynchronizationEventType.LandmarkObjectDocument_Create => await ResolveSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectDocumentAddContract>>(currentEvent, a => a.DateCreated, async contract => { await HandleCreate(currentEvent, contract); }, shouldCheckExistence: false),
          SynchronizationEventType.LandmarkObjectDocument_Edit => await ResolveSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectDocumentEditContract>>(currentEvent, a => a.DateModified, async contract => { await HandleEdit(contract); }),
          SynchronizationEventType.LandmarkObjectDocument_Delete => await ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, null, async contract => { await HandleDelete(currentEvent, contract); }),
          _ => false
        };
      }
    }

    private async Task HandleCreate(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<LandmarkObjectDocumentAddContract> contract)
    {
      // The event key is used for the existence lookup and also becomes the new document's id
      // through SynchronizedEntityCreationParams, together with the contract's DateCreated.
      var exsist = await CheckExistence(currentEvent.Key.Value, shouldCheckExistence: true);

      if (!exsist)
        await service.Add(contract.Contract, new SynchronizedEntityCreationParams(currentEvent.Key.Value, contract.DateCreated));
    }

    /// <summary>
    /// The edited document is identified by the contract itself, not by the event key, and
    /// DateModified goes with it as SynchronizedEntityModificationParams.
    /// </summary>
    private async Task HandleEdit(BaseSynchronizationUpdateContract<LandmarkObjectDocumentEditContract> contract)
    {
      await service.Edit(contract.Contract, new SynchronizedEntityModificationParams(contract.DateModified));
    }

    /// <summary>
    /// Deletes by the event key and hands over the contract's DateDeleted.
    /// </summary>
    private async Task HandleDelete(BaseSynchronizationEvent currentEvent, BaseSynchronizationDeleteContract contract)
    {
      await service.Delete(currentEvent.Key.Value, contract.DateDeleted);
    }
  }
}
