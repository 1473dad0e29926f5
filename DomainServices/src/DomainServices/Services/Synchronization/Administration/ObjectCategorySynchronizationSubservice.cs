/*
 * Links object categories to the shared administrative synchronization base class. The entity
 * stored is LandmarkObjectCategory, and the category and event values use the
 * LandmarkObjectCategory members.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// ObjectCategoryContract is used for both add and edit, and ListIdsContract for delete.
/// </summary>
public class ObjectCategorySynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<LandmarkObjectCategory, ObjectCategoryContract,
        ObjectCategoryContract, ListIdsContract>,
    IObjectCategorySynchronizationSubservice
{
    /// <summary>
    /// The repository is typed on LandmarkObjectCategory to match the entity argument. It is passed
    /// to the base ahead of the emitter. The event types follow in create, edit, delete-many order.
    /// </summary>
    public ObjectCategorySynchronizationSubservice(IUserSessionManager userSessionManager, ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<LandmarkObjectCategory> repository, IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.LandmarkObjectCategory, SynchronizationEventType.LandmarkObjectCategory_Create,
            SynchronizationEventType.LandmarkObjectCategory_Edit,
            SynchronizationEventType.LandmarkObjectCategory_DeleteMany)
    {
    }
}
