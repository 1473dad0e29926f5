/*
 * Wires synchronization of predefined tasks, stored as LandmarkObjectManagerTaskNoteHint entities,
 * into the shared administrative handler. The same form contract serves both create and edit, and
 * ListIdsContract carries delete-many requests. All event handling comes from the base class; this
 * type only supplies the service, repository, category and event types.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Administration.ObjectManagement.PredefinedTask;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// Event handler for landmark object predefined task
/// </summary>
public class LandmarkObjectPredefinedTaskSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<FormPredefinedTaskInputContract, FormPredefinedTaskInputContract, ListIdsContract, LandmarkObjectManagerTaskNoteHint>, ISynchronizationEventHandler
{
    /// <summary>
    /// Passes the LandmarkObjectPredefinedTask category and its create, edit and delete-many event
    /// types to the base class, which uses them to recognise the events this handler applies. The
    /// ILandmarkObjectPredefinedTaskService instance serves as the base's entity service. The
    /// logger and scope provider are forwarded unchanged.
    /// </summary>
    public LandmarkObjectPredefinedTaskSynchronizationEventHandler(
                                        ILandmarkObjectPredefinedTaskService synchronizationEntityService, 
                                        IRepository<LandmarkObjectManagerTaskNoteHint> repository,
                                        ILogger logger,
                                        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) 
                                            : base(logger,
                                                synchronizationEntityService, 
                                                repository, 
                                                SynchronizationEventCategory.LandmarkObjectPredefinedTask, 
                                                SynchronizationEventType.LandmarkObjectPredefinedTask_Create, 
                                                SynchronizationEventType.LandmarkObjectPredefinedTask_Edit, 
                                                SynchronizationEventType.LandmarkObjectPredefinedTask_DeleteMany,
                                                synchronizationHandlerScopeProvider)
    { }
}
