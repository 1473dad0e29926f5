/*
 * Binds personnel records to the shared administrative synchronization base class. The subclass
 * only selects the entity, the contracts and the enum values, so every operation is inherited.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.Personnel;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// PersonnelFormInputContract is repeated for add and edit, and ListIdsContract handles deletion.
/// </summary>
public class PersonnelSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<Personnel, PersonnelFormInputContract, PersonnelFormInputContract, ListIdsContract>,
    IPersonnelSynchronizationSubservice
{
    /// <summary>
    /// The repository argument must be typed on Personnel. The constructor reorders the repository
    /// before the emitter for the base, and the event types keep create, edit, delete-many order.
    /// </summary>
    public PersonnelSynchronizationSubservice(IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<Personnel> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.Personnel, SynchronizationEventType.Personnel_Create, SynchronizationEventType.Personnel_Edit,
            SynchronizationEventType.Personnel_DeleteMany)
    {
    }
}
