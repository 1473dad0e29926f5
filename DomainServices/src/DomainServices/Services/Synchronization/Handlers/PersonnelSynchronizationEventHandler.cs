/*
 * Syncs personnel records by passing the personnel service, its repository, the Personnel category
 * and the create, edit and delete-many event types to the shared administrative base handler.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.Personnel;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Resources.Personnel;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// PersonnelFormInputContract fills both of the first two type arguments, and ListIdsContract is
/// the third.
/// </summary>
public class PersonnelSynchronizationEventHandler(
        IPersonnelService synchronizationEntityService,
        IRepository<Personnel> repository,
        ILogger logger,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    : AdministrativeEntityBaseSynchronizationEventHandler<PersonnelFormInputContract, PersonnelFormInputContract,
        ListIdsContract, Personnel>(logger, synchronizationEntityService, repository,
        SynchronizationEventCategory.Personnel,
        SynchronizationEventType.Personnel_Create,
        SynchronizationEventType.Personnel_Edit,
        SynchronizationEventType.Personnel_DeleteMany,
        synchronizationHandlerScopeProvider);
