/*
 * Gives mission priorities the shared administrative synchronization behaviour through type
 * arguments and enum values alone, with no members beyond the constructor.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// One form-input contract type covers add and edit, and ListIdsContract covers deletion.
/// </summary>
public class MissionPrioritySynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<MissionPriority, MissionPriorityFormInputContract,
        MissionPriorityFormInputContract, ListIdsContract>,
    IMissionPrioritySynchronizationSubservice
{
    /// <summary>
    /// All dependencies are forwarded, with the repository placed before the emitter. The
    /// MissionPriority event types must stay in create, edit, delete-many order.
    /// </summary>
    public MissionPrioritySynchronizationSubservice(IUserSessionManager userSessionManager, ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<MissionPriority> repository, IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.MissionPriority, SynchronizationEventType.MissionPriority_Create, SynchronizationEventType.MissionPriority_Edit,
            SynchronizationEventType.MissionPriority_DeleteMany)
    {
    }
}
