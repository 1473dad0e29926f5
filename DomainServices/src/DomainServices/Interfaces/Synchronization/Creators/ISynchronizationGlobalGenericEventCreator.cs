/*
 * Narrows the global creator to one SitedEntity type whose add contract can be filled from that
 * entity and built with a parameterless constructor. It exposes an array of include property paths
 * for getting the entities.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Interfaces.Synchronization.Creators
{
    public interface ISynchronizationGlobalGenericEventCreator<TEntity, AddContract>
        : ISynchronizationGlobalEventCreator
        where TEntity : SitedEntity
        where AddContract : class, IFillableFromEntity<TEntity>, new()
    {
        string[] GetEntitiesIncludePropertyPaths { get; }
    }
}
