/*
 * Connects landmark object category synchronization to the shared administrative handler. It
 * supplies the object category service, the category repository, the category event category, and
 * the create, edit and delete-many event types. All event processing happens in the base class.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Services.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace Services.Synchronization.Handlers;

public class LandmarkObjectCategorySynchronizationEventHandler :
    AdministrativeEntityBaseSynchronizationEventHandler<ObjectCategoryContract,
        ObjectCategoryContract, ListIdsContract, LandmarkObjectCategory>, ISynchronizationEventHandler
{
    /// <summary>
    /// The generic arguments use ObjectCategoryContract twice and ListIdsContract once, in the same
    /// order as the create, edit and delete-many event types passed to the base constructor.
    /// </summary>
    public LandmarkObjectCategorySynchronizationEventHandler(IObjectCategoryService synchronizationEntityService,
        IRepository<LandmarkObjectCategory> repository,
        ILogger logger,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(logger, synchronizationEntityService, repository, SynchronizationEventCategory.LandmarkObjectCategory,
            SynchronizationEventType.LandmarkObjectCategory_Create, SynchronizationEventType.LandmarkObjectCategory_Edit,
            SynchronizationEventType.LandmarkObjectCategory_DeleteMany, synchronizationHandlerScopeProvider)
    {
    }
}
