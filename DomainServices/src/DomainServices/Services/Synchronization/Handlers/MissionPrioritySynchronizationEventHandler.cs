/*
 * Binds mission priority records to the generic administrative synchronization handler, so that
 * events of the mission priority category go through shared base handling. The class has no body
 * of its own: it only picks the contracts, the entity type, the event category and the event types
 * that it hands to the base constructor, together with the injected service, repository, logger
 * and scope provider.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.MissionPriorities;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// One form input contract fills both the create and the edit type slots, and ListIdsContract
/// carries the ids for bulk deletion. The create, edit and delete-many event types are passed in
/// that same order, so keep both lists in line with the base constructor's parameters when changing
/// either.
/// </summary>
public class MissionPrioritySynchronizationEventHandler(IMissionPriorityService synchronizationEntityService,
                                                        IRepository<MissionPriority> repository,
                                                        ILogger logger,
                                                        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) :
    AdministrativeEntityBaseSynchronizationEventHandler<MissionPriorityFormInputContract,
                                                        MissionPriorityFormInputContract,
                                                        ListIdsContract,
                                                        MissionPriority>(logger,
                                                                         synchronizationEntityService,
                                                                         repository,
                                                                         SynchronizationEventCategory.MissionPriority,
                                                                         SynchronizationEventType.MissionPriority_Create,
                                                                         SynchronizationEventType.MissionPriority_Edit,
                                                                         SynchronizationEventType.MissionPriority_DeleteMany,
                                                                         synchronizationHandlerScopeProvider),
    ISynchronizationEventHandler;
