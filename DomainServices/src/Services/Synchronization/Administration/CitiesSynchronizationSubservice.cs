/*
 * Binds the generic administrative synchronization subservice to City entities. City changes
 * travel through the base class's create, edit and delete flow. The City event category and the
 * City create, edit and delete-many event types label whatever that flow emits.
 */
using Common.Enums.EntityEnums;
using Contracts.Administration.City;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using DomainServices.Services.Synchronization.Administration;
using Entitites;
using Framework.DataAccess.DataContext.Repositories;

namespace Services.Synchronization.Administration;

using Interfaces.CommonServices;
using Interfaces.Synchronization.Administration;

/// <summary>
/// One CityFormInputContract serves as both the create and the update input. Deletion takes a
/// ListIdsContract, so several cities go in one event.
/// </summary>
public class CitiesSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<City, CityFormInputContract, CityFormInputContract, ListIdsContract>, ICitiesSynchronizationSubservice
{
    /// <summary>
    /// Keeps no state of its own. The base receives the repository, emitter, property setter and
    /// session manager, and every behaviour comes from there.
    /// </summary>
    public CitiesSynchronizationSubservice(IUserSessionManager userSessionManager,
                                           ISynchronizationEventEmitterService synchronizationEventEmitterService,
                                           IRepository<City> repository,
                                           IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager,
               repository,
               synchronizationEventEmitterService,
               entityPropertiesSetterService,
               eventCategory: SynchronizationEventCategory.City,
               eventTypeWhenCreate: SynchronizationEventType.City_Create,
               eventTypeWhenUpdate: SynchronizationEventType.City_Edit,
               eventTypeWhenDelete: SynchronizationEventType.City_DeleteMany)
    {
    }
}
