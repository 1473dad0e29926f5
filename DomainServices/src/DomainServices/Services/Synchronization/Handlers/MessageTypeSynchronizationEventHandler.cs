/*
 * Hands message-type synchronization to the generic administrative base handler, which does all of
 * the work. The constructor only passes the message-type service, repository, logger and scope
 * provider to the base class. It also passes the MessageType category and the three event types it
 * answers: create, edit and delete-many. The same input-form contract type serves as both the
 * create payload and the edit payload.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.MessageTypes;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainModel.Entitites.Messages;

namespace DomainServices.Services.Synchronization.Handlers;

public class MessageTypeSynchronizationEventHandler :
    AdministrativeEntityBaseSynchronizationEventHandler<MessageTypeInputFormContract, MessageTypeInputFormContract, ListIdsContract, MessageType>,
    ISynchronizationEventHandler
{
    public MessageTypeSynchronizationEventHandler(IMessageTypeService synchronizationEntityService,
        Framework.DataAccess.DataContext.Repositories.IRepository<MessageType> repository,
        global::Common.Logging.ILogger logger,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(logger,
        synchronizationEntityService,
        repository,
        SynchronizationEventCategory.MessageType,
        SynchronizationEventType.MessageType_Create,
        SynchronizationEventType.MessageType_Edit,
        SynchronizationEventType.MessageType_DeleteMany,
        synchronizationHandlerScopeProvider)
    {
    }
}
