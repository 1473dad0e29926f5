/*
 * Gives map predefined layers the shared administrative synchronization behaviour. It differs from
 * the layer-group subservice only in the entity, contract, category and event types it selects.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// MapPredefinedLayerInputContract fills both the add and the edit slots. ListIdsContract fills the
/// delete slot.
/// </summary>
public class MapPredefinedLayerSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<MapPredefinedLayer, MapPredefinedLayerInputContract,
        MapPredefinedLayerInputContract, ListIdsContract>,
    IMapPredefinedLayerSynchronizationSubservice
{
    /// <summary>
    /// The repository's generic type matches the MapPredefinedLayer entity. The event values are
    /// passed by position in create, edit, delete-many order, and a swap among them still compiles.
    /// </summary>
    public MapPredefinedLayerSynchronizationSubservice(IUserSessionManager userSessionManager, ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<MapPredefinedLayer> repository, IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.MapPredefinedLayer, SynchronizationEventType.MapPredefinedLayer_Create, SynchronizationEventType.MapPredefinedLayer_Edit,
            SynchronizationEventType.MapPredefinedLayer_DeleteMany)
    {
    }
}
