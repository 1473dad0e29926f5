/*
 * Ties MessageReceiverGroup synchronization events to the shared administrative-entity handler
 * base. The class adds no logic of its own: it forwards its injected service, repository, logger
 * and scope provider to the base constructor, along with the MessageReceiverGroup category and its
 * create, edit and delete-many event types. The same form-input contract fills the first two
 * generic arguments, and ListIdsContract fills the third.
 */
using Common.Logging;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageReceiverGroups;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.MessageReceiverGroup;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationEventCategory = Common.Enums.EntityEnums.SynchronizationEventCategory;
using SynchronizationEventType = Common.Enums.EntityEnums.SynchronizationEventType;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// Handler for MessageReceiverGroup synchronization events.
/// </summary>
public class MessageReceiverGroupSynchronizationEventHandler
    : AdministrativeEntityBaseSynchronizationEventHandler<
          MessageReceiverGroupsFormInputContract,
          MessageReceiverGroupsFormInputContract,
          ListIdsContract,
          MessageReceiverGroup>,
      ISynchronizationEventHandler
{
    /// <summary>
    /// The base call reorders the arguments, putting the logger first and the three event types in
    /// create, edit, delete-many order between the category and the scope provider. Editing this
    /// list means matching that order rather than the parameter order here.
    /// </summary>
    public MessageReceiverGroupSynchronizationEventHandler(
        IMessageReceiverGroupService synchronizationEntityService,
        IRepository<MessageReceiverGroup> repository,
        ILogger logger,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(
            logger,
            synchronizationEntityService,
            repository,
            SynchronizationEventCategory.MessageReceiverGroup,
            SynchronizationEventType.MessageReceiverGroup_Create,
            SynchronizationEventType.MessageReceiverGroup_Edit,
            SynchronizationEventType.MessageReceiverGroup_DeleteMany,
            synchronizationHandlerScopeProvider)
    {
    }
}
