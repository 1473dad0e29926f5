/*
 * Connects districts to the shared administrative synchronization base class by supplying entity
 * and contract types plus the event values. It adds no logic of its own.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// The add and edit positions share DistrictFormInputContract. The delete position takes a
/// ListIdsContract.
/// </summary>
public class DistrictSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<District, DistrictFormInputContract,
        DistrictFormInputContract, ListIdsContract>,
    IDistrictSynchronizationSubservice
{
    /// <summary>
    /// The event types are all District values and are positional. Create, edit and delete-many
    /// must stay in that order, because they share one enum type and the compiler cannot catch a
    /// swap.
    /// </summary>
    public DistrictSynchronizationSubservice(IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<District> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.District, SynchronizationEventType.District_Create, SynchronizationEventType.District_Edit,
            SynchronizationEventType.District_DeleteMany)
    {
    }
}
