/*
 * Wires synchronization of LandmarkObjectType entities into the shared administrative handler.
 * LandmarkObjectTypeFormInputContract serves as both the create and edit payload, and
 * ListIdsContract carries delete-many requests. All event processing lives in the base class; this
 * type only configures it.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// Event handler for LandmarkObjectType
/// </summary>
public class LandmarkObjectTypeSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<LandmarkObjectTypeFormInputContract, LandmarkObjectTypeFormInputContract, ListIdsContract, LandmarkObjectType>, ISynchronizationEventHandler
{
    /// <summary>
    /// Hands the base class ILandmarkObjectTypeService as the entity service, together with the
    /// repository, the LandmarkObjectType category and its create, edit and delete-many event
    /// types. The base class matches incoming events against these three event types.
    /// </summary>
    public LandmarkObjectTypeSynchronizationEventHandler(
                                ILandmarkObjectTypeService synchronizationEntityService, 
                                IRepository<LandmarkObjectType> repository,
                                ILogger logger, 
                                ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) 
                                        : base(
                                            logger, 
                                            synchronizationEntityService, 
                                            repository, 
                                            SynchronizationEventCategory.LandmarkObjectType, 
                                            SynchronizationEventType.LandmarkObjectType_Create, 
                                            SynchronizationEventType.LandmarkObjectType_Edit, 
                                            SynchronizationEventType.LandmarkObjectType_DeleteMany,
                                            synchronizationHandlerScopeProvider)
    { }
}
