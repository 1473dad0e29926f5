/*
 * Wires department stations into the shared administrative synchronization base class. The class
 * declares no members of its own beyond the constructor, so every operation it exposes is
 * inherited.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// DepartmentStationFormInputContract is used for both add and edit. Deletion takes a
/// ListIdsContract.
/// </summary>
public class DepartmentStationSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<DepartmentStation, DepartmentStationFormInputContract,
    DepartmentStationFormInputContract, ListIdsContract>,
    IDepartmentStationSynchronizationSubservice
{
    /// <summary>
    /// All four services are passed straight through, with the repository moved ahead of the
    /// emitter to match the base signature. The DepartmentStation category and its create, edit and
    /// delete-many types follow in that order.
    /// </summary>
    public DepartmentStationSynchronizationSubservice(IUserSessionManager userSessionManager, ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<DepartmentStation> repository, IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.DepartmentStation, SynchronizationEventType.DepartmentStation_Create, SynchronizationEventType.DepartmentStation_Edit, SynchronizationEventType.DepartmentStation_DeleteMany)
    {
    }
}
