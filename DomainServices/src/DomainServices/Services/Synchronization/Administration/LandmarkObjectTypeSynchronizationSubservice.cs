/*
 * Plugs landmark object types into the shared administrative synchronization base class. The
 * constructor is the only member, so the behaviour comes entirely from the base.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// One form-input contract type is used for both add and edit, and ListIdsContract for the delete
/// step.
/// </summary>
public class LandmarkObjectTypeSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<LandmarkObjectType,
        LandmarkObjectTypeFormInputContract,
        LandmarkObjectTypeFormInputContract, ListIdsContract>,
    ILandmarkObjectTypeSynchronizationSubservice
{
    /// <summary>
    /// The emitter and the repository arrive in one order and leave in the other, matching the base
    /// signature. The LandmarkObjectType create, edit and delete-many values must keep their
    /// positions, because one enum type fills all three.
    /// </summary>
    public LandmarkObjectTypeSynchronizationSubservice(IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<LandmarkObjectType> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService, 
            SynchronizationEventCategory.LandmarkObjectType, SynchronizationEventType.LandmarkObjectType_Create, SynchronizationEventType.LandmarkObjectType_Edit,
            SynchronizationEventType.LandmarkObjectType_DeleteMany)
    {
    }
}
