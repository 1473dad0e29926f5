/*
 * Configures synchronization of predefined map layer groups. It passes the group repository, its
 * ordering slot, the event category and the create event type to the generic administrative base
 * creator, which holds all of the event-building logic.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators
{
    /// <summary>
    /// The "Layers" include path asks the base class to load each group's layers together with the
    /// groups it reads.
    /// </summary>
    internal class MapPredefinedLayerGroupSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<MapPredefinedLayerGroup, MapPredefinedLayerGroupInputContract>, IMapPredefinedLayerGroupSynchronizationEventCreator
    {
        /// <summary>
        /// MapPredefinedLayerGroupSynchronizationEventCreator constructor
        /// </summary>
        public MapPredefinedLayerGroupSynchronizationEventCreator(IRepository<MapPredefinedLayerGroup> repository)
            : base(repository, SynchronizationCreatorOrderEnum.Administration_MapPredefinedLayerGroup, SynchronizationEventCategory.MapPredefinedLayerGroup, SynchronizationEventType.MapPredefinedLayerGroup_Create, getEntitiesIncludePropertyPaths: new[] { "Layers" })
        { }
    }
}
