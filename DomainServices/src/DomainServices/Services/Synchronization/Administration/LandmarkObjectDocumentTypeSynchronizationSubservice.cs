/*
 * Hooks landmark object document types into the shared administrative synchronization base class.
 * The subclass chooses only the entity type, the contract types and the enum values, and
 * everything else is inherited.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ObjectManagement.DocumentType;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// LandmarkObjectDocumentTypeFormInputContract is repeated for add and edit, and ListIdsContract
/// serves deletion.
/// </summary>
public class LandmarkObjectDocumentTypeSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<LandmarkObjectDocumentType,
        LandmarkObjectDocumentTypeFormInputContract,
        LandmarkObjectDocumentTypeFormInputContract, ListIdsContract>,
    ILandmarkObjectDocumentTypeSynchronizationSubservice
{
    /// <summary>
    /// The repository is typed on the same entity as the first generic argument. The constructor
    /// reorders its inputs so that the repository comes before the emitter in the base call. The
    /// three event types follow the category in create, edit, delete-many order.
    /// </summary>
    public LandmarkObjectDocumentTypeSynchronizationSubservice(IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<LandmarkObjectDocumentType> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.LandmarkObjectDocumentType, SynchronizationEventType.LandmarkObjectDocumentType_Create,
            SynchronizationEventType.LandmarkObjectDocumentType_Edit,
            SynchronizationEventType.LandmarkObjectDocumentType_DeleteMany)
    {
    }
}
