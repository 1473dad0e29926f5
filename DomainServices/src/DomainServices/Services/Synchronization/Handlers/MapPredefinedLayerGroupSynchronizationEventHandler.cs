/*
 * Wires synchronization of MapPredefinedLayerGroup entities into the shared administrative
 * handler. MapPredefinedLayerGroupInputContract is the payload for both creates and edits, and
 * ListIdsContract carries the ids for delete-many events. The class adds no logic of its own; its
 * constructor only configures the base class.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// Event handler for MapPredefinedLayerGroups
/// </summary>
public class MapPredefinedLayerGroupSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<MapPredefinedLayerGroupInputContract, MapPredefinedLayerGroupInputContract, ListIdsContract, MapPredefinedLayerGroup>, ISynchronizationEventHandler
{
    /// <summary>
    /// Supplies the base class with IMapPredefinedLayerGroupService, the repository, the
    /// MapPredefinedLayerGroup category and the three event types it acts on: create, edit and
    /// delete-many. The logger and scope provider are forwarded unchanged for the base to use.
    /// </summary>
    public MapPredefinedLayerGroupSynchronizationEventHandler(
                                                IMapPredefinedLayerGroupService synchronizationEntityService, 
                                                IRepository<MapPredefinedLayerGroup> repository, 
                                                ILogger logger, 
                                                ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) 
                                                    : base(logger,
                                                           synchronizationEntityService, 
                                                           repository, 
                                                           SynchronizationEventCategory.MapPredefinedLayerGroup,
                                                           SynchronizationEventType.MapPredefinedLayerGroup_Create, 
                                                           SynchronizationEventType.MapPredefinedLayerGroup_Edit, 
                                                           SynchronizationEventType.MapPredefinedLayerGroup_DeleteMany,
                                                           synchronizationHandlerScopeProvider)
    { }
}
