/*
 * Specializes the administrative synchronization base for County entities. The base performs the
 * repository writes, runs the property-setting service and emits synchronization events. This
 * class only fixes the County event category and the event types for create, edit and delete-many.
 * It also binds CountyFormInputContract as the input for both adding and editing.
 */
using Common.Enums.EntityEnums;
using Contracts.Administration.Counties;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Security.Sessions;
using DomainServices.Services.Synchronization.Administration;
using Entitites;
using Framework.DataAccess.DataContext.Repositories;

namespace Services.Synchronization.Administration;

using Interfaces.CommonServices;

/// <summary>
/// Both the create and update type parameters are CountyFormInputContract. Bulk deletion goes
/// through ListIdsContract.
/// </summary>
public class CountiesSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<County, CountyFormInputContract, CountyFormInputContract, ListIdsContract>, ICountiesSynchronizationSubservice
{
    /// <summary>
    /// The base constructor takes the repository before the event emitter, unlike this
    /// constructor's own parameter order. The named event arguments keep the enum values from being
    /// mixed up.
    /// </summary>
    public CountiesSynchronizationSubservice(IUserSessionManager userSessionManager,
                                             ISynchronizationEventEmitterService synchronizationEventEmitterService,
                                             IRepository<County> repository,
                                             IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager,
               repository,
               synchronizationEventEmitterService,
               entityPropertiesSetterService,
               eventCategory: SynchronizationEventCategory.County,
               eventTypeWhenCreate: SynchronizationEventType.County_Create,
               eventTypeWhenUpdate: SynchronizationEventType.County_Edit,
               eventTypeWhenDelete: SynchronizationEventType.County_DeleteMany)
    {
    }
}
