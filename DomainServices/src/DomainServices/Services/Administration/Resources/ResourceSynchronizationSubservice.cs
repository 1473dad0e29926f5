/*
 * Saves Resource entities and turns each create, edit or delete into a synchronization event
 * tagged with the Resource category, a key and a site id. Add, AddRange, Update and
 * UpdateResourceFromAPILogic apply the synchronization parameters to the entity and save it
 * through the repository. They then either emit the event at once or, when PublishImmediately is
 * false, put it in the instance queue. Queued events wait there until PublishStoredEvents sends
 * them and empties the queue, so callers that defer publishing must call it afterwards. The
 * Publish* methods build and emit an event directly, without touching the repository.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using System.Collections.Concurrent;
using Interfaces.CommonServices;
using Common.Enums;

namespace DomainServices.Services.Administration.Resources;
public class ResourceSynchronizationSubservice : IResourcesSynchronizationSubservice
{
  private readonly IUserSessionManager userSessionManager;
  private readonly IRepository<Resource> resourceRepository;
  private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
  private readonly IEntityPropertiesSetterService entityPropertiesSetterService;
  private readonly IRepository<ResourceAdministrativeDepartmentStation> resourceAdministrativeDepartmentStationRepository;
  private readonly IAdministrativeEntityService administrativeEntityService;
  /// <summary>
  /// Holds the events that were deferred because PublishImmediately was false. It is a concurrent
  /// queue, so stored events are emitted in the order they were added.
  /// </summary>
  private ConcurrentQueue<BaseSynchronizationEvent> eventsToPublish = new();

  public ResourceSynchronizationSubservice(
    IRepository<ResourceAdministrativeDepartmentStation> resourceAdministrativeDepartmentStationRepository,
    IAdministrativeEntityService administrativeEntityService,
    IUserSessionManager userSessionManager,
    ISynchronizationEventEmitterService synchronizationEventEmitterService,
    IRepository<Resource> resourceRepository,
    IEntityPropertiesSetterService entityPropertiesSetterService)
  {
    this.userSessionManager = userSessionManager;
    this.resourceRepository = resourceRepository;
    this.synchronizationEventEmitterService = synchronizationEventEmitterService;
    this.entityPropertiesSetterService = entityPropertiesSetterService;
    this.administrativeEntityService = administrativeEntityService;
    this.resourceAdministrativeDepartmentStationRepository = resourceAdministrativeDepartmentStationRepository;
  }


  /// <summary>
  /// Saves every entity in one repository call before any event is built, so each event reads the
  /// Id and DateCreated the entity holds after AddRangeAsync returns.
  /// </summary>
  public async Task<IList<Resource>> AddRange(List<AddEditResourceContract> contracts, SynchronizationCreationParams syncParams)
  {
    IList<Resource> entitiesToAdd = new List<Resource>();

    foreach (var contract in contracts)
    {
      var entity = contract.GetEntity();
      entity = entityPropertiesSetterService.ApplySynchronizationParams(entity, syncParams.SyncedEntityParams);
      entitiesToAdd.Add(entity);
    }

    await resourceRepository.AddRangeAsync(entitiesToAdd);

    // The site id is fetched once for the whole batch and only after saving. If this call throws,
    // the entities are already stored and no events are produced.
    var siteId = await userSessionManager.GetCurrentSiteIdAuthorized();



    foreach (var entitieToAdd in entitiesToAdd)
    {
      // IndexOf pairs each entity with the contract at the same position, which works because the
      // entities were built in contract order. For example, the third entity is paired with
      // contracts[2].
      var index = entitiesToAdd.IndexOf(entitieToAdd);
      var synchronizationContract = new BaseSynchronizationCreateContract<AddEditResourceContract>(contracts[index], entitieToAdd.DateCreated);
      var @event = PrepareEvent(SynchronizationEventType.Resource_Create, synchronizationContract, entitieToAdd.Id, siteId);

      if (syncParams.PublishImmediately) await synchronizationEventEmitterService.EmitEvent(@event);
      else eventsToPublish.Enqueue(@event);
    }

    return entitiesToAdd;
  }

  /// <summary>
  /// Single-entity form of AddRange with the same order of steps: map, apply sync params, save,
  /// then build the event from the stored Id and DateCreated.
  /// </summary>
  public async Task<Resource> Add(AddEditResourceContract contract, SynchronizationCreationParams syncParams)
  {
    var resourceEntity = contract.GetEntity();

    resourceEntity = entityPropertiesSetterService.ApplySynchronizationParams(resourceEntity, syncParams.SyncedEntityParams);
    await resourceRepository.AddAsync(resourceEntity);

    var siteId = await userSessionManager.GetCurrentSiteIdAuthorized();
    var synchronizationContract = new BaseSynchronizationCreateContract<AddEditResourceContract>(contract, resourceEntity.DateCreated);
    var @event = PrepareEvent(SynchronizationEventType.Resource_Create, synchronizationContract, resourceEntity.Id, siteId);

    if (syncParams.PublishImmediately) await synchronizationEventEmitterService.EmitEvent(@event);
    else eventsToPublish.Enqueue(@event);

    return resourceEntity;
  }

  public async Task<Resource> Update(AddEditResourceContract contract, SynchronizationModificationParams syncParams)
  {
    // Loads the existing entity together with its AdministrativeDepartmentStations. Id.Value
    // throws if the contract carries no id, and a missing row is reported with GetNotFoundMessage.
    var entity = await resourceRepository.GetSingleByIdAsync(contract.Id.Value, GetNotFoundMessage, nameof(Resource.AdministrativeDepartmentStations));

    // The creator is set from the contract before GetEntity copies the contract onto the entity.
    if (entity.Creator == null)
      await administrativeEntityService.SetCreatorAsync(contract);

    entity = contract.GetEntity(entity);
    entity = entityPropertiesSetterService.ApplySynchronizationParams(entity, syncParams.SyncedEntityParams);

    await resourceRepository.UpdateAsync(entity);

    var synchronizationContract = new BaseSynchronizationUpdateContract<AddEditResourceContract>(contract, entity.DateModified);
    // Uses the site id stored on the entity rather than the current session's site, unlike Add and
    // AddRange.
    var @event = PrepareEvent(SynchronizationEventType.Resource_Edit, synchronizationContract, entity.Id, entity.SiteId);

    if (syncParams.PublishImmediately) await synchronizationEventEmitterService.EmitEvent(@event);
    else eventsToPublish.Enqueue(@event);

    return entity;
  }

  /// <summary>
  /// The event is not tied to one entity, so its key is Guid.Empty. A null siteId falls back to the
  /// session's site. The event is always emitted at once and never queued.
  /// </summary>
  public async Task PublishCustomUpdateEvent<T>(T contract, SynchronizationEventType eventType, DateTime dateModified, Guid? siteId = null) where T : class
  {
    siteId ??= await userSessionManager.GetCurrentSiteIdAuthorized();
    var synchronizationContract = new BaseSynchronizationUpdateContract<T>(contract, dateModified);
    var @event = PrepareEvent(eventType, synchronizationContract, Guid.Empty, siteId.Value);

    await synchronizationEventEmitterService.EmitEvent(@event);
  }

  /// <summary>
  /// One Resource_DeleteMany event covers the whole id list, with Guid.Empty as the key.
  /// </summary>
  public async Task PublishDeleteEvent(ListIdsContract contract, DateTime dateDeleted, Guid? siteId = null)
  {
    siteId ??= await userSessionManager.GetCurrentSiteIdAuthorized();
    var synchronizationContract = new BaseSynchronizationDeleteGenericContract<ListIdsContract>(contract, dateDeleted);
    var @event = PrepareEvent(SynchronizationEventType.Resource_DeleteMany, synchronizationContract, Guid.Empty, siteId.Value);

    await synchronizationEventEmitterService.EmitEvent(@event);
  }

  public async Task PublishStoredEvents()
  {
    // Clear runs only after every queued event has been emitted.
    await EmitEvents(eventsToPublish);
    eventsToPublish.Clear();
  }

  /// <summary>
  /// Every event built here carries the Resource category; only the type, payload, key and site
  /// vary.
  /// </summary>
  protected BaseSynchronizationEvent PrepareEvent(SynchronizationEventType eventType, object contract, Guid key, Guid siteId)
    => new(eventType, SynchronizationEventCategory.Resource, contract, key, siteId);

  /// <summary>
  /// For example, this produces "Resource with id of &lt;id&gt; could not be found".
  /// </summary>
  private string GetNotFoundMessage(Guid id) => $"{typeof(Resource).Name} with id of {id} could not be found";

  /// <summary>
  /// Both id and dateCreated must have values, because .Value throws on null. The site always comes
  /// from the current session.
  /// </summary>
  public async Task PublishAddEvent(AddEditResourceContract contract, Guid? id, DateTime? dateCreated)
  {
    var siteId = await userSessionManager.GetCurrentSiteIdAuthorized();
    var synchronizationContract = new BaseSynchronizationCreateContract<AddEditResourceContract>(contract, dateCreated.Value);
    var @event = PrepareEvent(SynchronizationEventType.Resource_Create, synchronizationContract, id.Value, siteId);

    await synchronizationEventEmitterService.EmitEvent(@event);
  }

  /// <summary>
  /// Awaits each emission before starting the next, so events go out one at a time in enumeration
  /// order.
  /// </summary>
  public async Task EmitEvents(IEnumerable<BaseSynchronizationEvent> events)
  {
    foreach (var e in events)
    {
      await synchronizationEventEmitterService.EmitEvent(e);
    }
  }

  /// <summary>
  /// Unlike Update, this loads the entity without its stations, skips the creator check and emits
  /// its own Resource_EditResourceFromAPILogic event type.
  /// </summary>
  public async Task<Resource> UpdateResourceFromAPILogic(EditResourceFromAPILogicContract contract, SynchronizationModificationParams syncParams)
  {
    var entity = await resourceRepository.GetSingleByIdAsync(contract.Id.Value, GetNotFoundMessage);

    entity = contract.GetEntity(entity);
    entity = entityPropertiesSetterService.ApplySynchronizationParams(entity, syncParams.SyncedEntityParams);

    await resourceRepository.UpdateAsync(entity);

    var synchronizationContract = new BaseSynchronizationUpdateContract<EditResourceFromAPILogicContract>(contract, entity.DateModified);
    var @event = PrepareEvent(SynchronizationEventType.Resource_EditResourceFromAPILogic, synchronizationContract, entity.Id, entity.SiteId);

    if (syncParams.PublishImmediately) await synchronizationEventEmitterService.EmitEvent(@event);
    else eventsToPublish.Enqueue(@event);

    return entity;
  }
}
