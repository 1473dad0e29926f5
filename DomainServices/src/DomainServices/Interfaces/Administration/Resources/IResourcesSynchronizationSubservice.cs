/*
 * Declares the synchronization side of resource changes. Add, Update, UpdateResourceFromAPILogic
 * and AddRange write resources under synchronization parameters and return the resulting Resource
 * entities. The Publish and Emit methods send synchronization events for adds, deletes and custom
 * updates.
 */
using DomainModel.Entitites;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Administration.Resources;

/// <summary>
/// Synchronization subservice providing add and update possibilities for <see cref="ResourcesService"/>.
/// </summary>
public interface IResourcesSynchronizationSubservice
{
    Task<Resource> Add(AddEditResourceContract contract, SynchronizationCreationParams syncParams);
    Task<Resource> Update(AddEditResourceContract contract, SynchronizationModificationParams syncParams);
    Task PublishAddEvent(AddEditResourceContract contract, Guid? id, DateTime? dateCreated);
    /// <summary>
    /// siteId is optional and defaults to null, as in PublishCustomUpdateEvent.
    /// </summary>
    Task PublishDeleteEvent(ListIdsContract contract, DateTime dateDeleted, Guid? siteId = null);
    Task PublishCustomUpdateEvent<T>(T contract, SynchronizationEventType eventType, DateTime dateModified, Guid? siteId = null)
        where T : class;

    /// <summary>
    /// Takes no arguments, so whatever it publishes must come from state the implementation holds.
    /// </summary>
    Task PublishStoredEvents();
    Task EmitEvents(IEnumerable<BaseSynchronizationEvent> events);

    Task<Resource> UpdateResourceFromAPILogic(EditResourceFromAPILogicContract contract, SynchronizationModificationParams syncParams);

    Task<IList<Resource>> AddRange(List<AddEditResourceContract> contracts, SynchronizationCreationParams syncParams);
}
