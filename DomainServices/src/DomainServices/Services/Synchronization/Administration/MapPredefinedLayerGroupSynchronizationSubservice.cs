/*
 * Binds map predefined layer groups to the shared administrative synchronization base class
 * through generic arguments and enum values. No logic of its own is added.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Add and edit share MapPredefinedLayerGroupInputContract, and deletion uses ListIdsContract.
/// </summary>
public class MapPredefinedLayerGroupSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<MapPredefinedLayerGroup, MapPredefinedLayerGroupInputContract,
        MapPredefinedLayerGroupInputContract, ListIdsContract>,
    IMapPredefinedLayerGroupSynchronizationSubservice
{
    /// <summary>
    /// The repository is passed to the base ahead of the emitter. The MapPredefinedLayerGroup
    /// category comes before its create, edit and delete-many types, and that order is significant.
    /// </summary>
    public MapPredefinedLayerGroupSynchronizationSubservice(IUserSessionManager userSessionManager, ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<MapPredefinedLayerGroup> repository, IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService, 
            SynchronizationEventCategory.MapPredefinedLayerGroup, SynchronizationEventType.MapPredefinedLayerGroup_Create, SynchronizationEventType.MapPredefinedLayerGroup_Edit,
            SynchronizationEventType.MapPredefinedLayerGroup_DeleteMany)
    {
    }
}
