/*
 * Syncs predefined messages by handing the predefined message service, its repository, the
 * PredefinedMessage category and its create, edit and delete-many event types to the shared
 * administrative base handler.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.PredefinedMessages;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.PredefinedMessages;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// FormPredefinedMessageInputContract is used for both of the first two type arguments, with
/// ListIdsContract third.
/// </summary>
public class PredefinedMessageSynchronizationEventHandler(
        IPredefinedMessageService synchronizationEntityService,
        IRepository<PredefinedMessage> repository,
        ILogger logger,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    : AdministrativeEntityBaseSynchronizationEventHandler<FormPredefinedMessageInputContract, FormPredefinedMessageInputContract,
        ListIdsContract, PredefinedMessage>(logger, synchronizationEntityService, repository,
        SynchronizationEventCategory.PredefinedMessage,
        SynchronizationEventType.PredefinedMessage_Create,
        SynchronizationEventType.PredefinedMessage_Edit,
        SynchronizationEventType.PredefinedMessage_DeleteMany,
        synchronizationHandlerScopeProvider);
