/*
 * Binds MessageSubType synchronization events to the shared administrative-entity handler base,
 * with no behaviour beyond construction. It passes the injected subtype service, repository,
 * logger and scope provider to the base, plus the MessageSubType category and its create, edit and
 * delete-many event types. MessageSubTypeFormInputContract appears twice among the generic
 * arguments, followed by ListIdsContract and the entity.
 */
using Common.Logging;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageSubTypes;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.MessageSubTypes;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationEventCategory = Common.Enums.EntityEnums.SynchronizationEventCategory;
using SynchronizationEventType = Common.Enums.EntityEnums.SynchronizationEventType;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// Handler for MessageSubType synchronization events.
/// </summary>
public class MessageSubTypeSynchronizationEventHandler
    : AdministrativeEntityBaseSynchronizationEventHandler<
          MessageSubTypeFormInputContract,
          MessageSubTypeFormInputContract,
          ListIdsContract,
          MessageSubType>,
      ISynchronizationEventHandler
{
    /// <summary>
    /// As with the other handlers, the logger goes first to the base, and the event types follow
    /// the category in create, edit, delete-many order, before the scope provider.
    /// </summary>
    public MessageSubTypeSynchronizationEventHandler(
        IMessageSubTypeService synchronizationEntityService,
        IRepository<MessageSubType> repository,
        ILogger logger,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(
            logger,
            synchronizationEntityService,
            repository,
            SynchronizationEventCategory.MessageSubType,
            SynchronizationEventType.MessageSubType_Create,
            SynchronizationEventType.MessageSubType_Edit,
            SynchronizationEventType.MessageSubType_DeleteMany,
            synchronizationHandlerScopeProvider)
    {
    }
}
