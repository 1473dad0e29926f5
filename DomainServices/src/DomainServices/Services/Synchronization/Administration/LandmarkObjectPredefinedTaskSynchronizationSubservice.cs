/*
 * Gives predefined tasks the shared administrative synchronization behaviour. The stored entity
 * type is LandmarkObjectManagerTaskNoteHint, while the category and event values are the
 * LandmarkObjectPredefinedTask ones.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ObjectManagement.PredefinedTask;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// The entity argument and the repository type must stay the same type, here
/// LandmarkObjectManagerTaskNoteHint. FormPredefinedTaskInputContract covers add and edit.
/// </summary>
public class LandmarkObjectPredefinedTaskSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<LandmarkObjectManagerTaskNoteHint,
        FormPredefinedTaskInputContract,
        FormPredefinedTaskInputContract, ListIdsContract>,
    ILandmarkObjectPredefinedTaskSynchronizationSubservice
{
    /// <summary>
    /// Apart from the reordering of the repository and the emitter, the arguments pass straight to
    /// the base. The event types keep the create, edit, delete-many order that the base
    /// constructor's positions expect.
    /// </summary>
    public LandmarkObjectPredefinedTaskSynchronizationSubservice(IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<LandmarkObjectManagerTaskNoteHint> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.LandmarkObjectPredefinedTask, SynchronizationEventType.LandmarkObjectPredefinedTask_Create,
            SynchronizationEventType.LandmarkObjectPredefinedTask_Edit,
            SynchronizationEventType.LandmarkObjectPredefinedTask_DeleteMany)
    {
    }
}
