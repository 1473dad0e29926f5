/*
 * Synchronizes landmark object document types by configuring
 * AdministrativeEntityBaseSynchronizationEventHandler with the LandmarkObjectDocumentType
 * category, its create, edit and delete-many event types, and its service and repository. Creates
 * and edits both use LandmarkObjectDocumentTypeFormInputContract, and deletes use ListIdsContract,
 * so one event can remove several types. All handling comes from the base class.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ObjectManagement.DocumentType;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationEventType = Common.Enums.EntityEnums.SynchronizationEventType;

namespace DomainServices.Services.Synchronization.Handlers
{
  public class LandmarkObjectDocumentTypeSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<LandmarkObjectDocumentTypeFormInputContract, LandmarkObjectDocumentTypeFormInputContract, ListIdsContract, LandmarkObjectDocumentType>, ISynchronizationEventHandler
  {
    /// <summary>
    /// The event types are passed in create, edit, delete-many order, matching the order of the
    /// generic contract types above.
    /// </summary>
    public LandmarkObjectDocumentTypeSynchronizationEventHandler(ILandmarkObjectDocumentTypeService synchronizationEntityService, IRepository<LandmarkObjectDocumentType> repository, ILogger logger, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) :
      base(logger,
        synchronizationEntityService,
        repository,
        SynchronizationEventCategory.LandmarkObjectDocumentType,
        SynchronizationEventType.LandmarkObjectDocumentType_Create,
        SynchronizationEventType.LandmarkObjectDocumentType_Edit,
        SynchronizationEventType.LandmarkObjectDocumentType_DeleteMany,
        synchronizationHandlerScopeProvider)
    {
    }
  }
}
