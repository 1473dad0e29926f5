/*
 * Configures synchronization of message receiver groups. It passes the group repository, its
 * ordering slot, the event category and the create event type to the generic administrative base
 * creator, which holds all of the event-building logic.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.MessageReceiverGroups;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators
{
    /// <summary>
    /// The "Members" include path asks the base class to load each group's members together with
    /// the groups it reads.
    /// </summary>
    internal class MessageReceiverGroupSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<MessageReceiverGroup, MessageReceiverGroupsFormInputContract>, IMessageReceiverGroupSynchronizationEventCreator
    {
        /// <summary>
        /// MessageReceiverGroupSynchronizationEventCreator constructor
        /// </summary>
        public MessageReceiverGroupSynchronizationEventCreator(IRepository<MessageReceiverGroup> repository)
            : base(repository, SynchronizationCreatorOrderEnum.Administration_MessageReceiverGroup, SynchronizationEventCategory.MessageReceiverGroup, SynchronizationEventType.MessageReceiverGroup_Create, getEntitiesIncludePropertyPaths: new[] { "Members" })
        { }
    }
}
