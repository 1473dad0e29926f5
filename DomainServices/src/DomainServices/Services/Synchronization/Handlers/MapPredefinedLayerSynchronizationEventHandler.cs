/*
 * Wires synchronization of MapPredefinedLayer entities into the shared administrative handler.
 * Creates and edits both use MapPredefinedLayerInputContract, and delete-many events use
 * ListIdsContract. All processing is inherited, and the constructor only configures the base
 * class.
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
/// Event handler for MapPredefinedLayer
/// </summary>
public class MapPredefinedLayerSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<MapPredefinedLayerInputContract, MapPredefinedLayerInputContract, ListIdsContract, MapPredefinedLayer>, ISynchronizationEventHandler
{
    /// <summary>
    /// Configures the base class with IMapPredefinedLayerService, the repository, the
    /// MapPredefinedLayer category and its create, edit and delete-many event types. The base class
    /// uses these event types to recognise the events it applies.
    /// </summary>
    public MapPredefinedLayerSynchronizationEventHandler(
                                            IMapPredefinedLayerService synchronizationEntityService, 
                                            IRepository<MapPredefinedLayer> repository, 
                                            ILogger logger, 
                                            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) 
                                                : base(logger, 
                                                       synchronizationEntityService, 
                                                       repository, 
                                                       SynchronizationEventCategory.MapPredefinedLayer, 
                                                       SynchronizationEventType.MapPredefinedLayer_Create, 
                                                       SynchronizationEventType.MapPredefinedLayer_Edit, 
                                                       SynchronizationEventType.MapPredefinedLayer_DeleteMany,
                                                       synchronizationHandlerScopeProvider)
    { }
}
