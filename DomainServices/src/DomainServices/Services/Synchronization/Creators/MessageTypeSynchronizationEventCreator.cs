/*
 * Configures synchronization of message types. It passes the message type repository, its ordering
 * slot, the event category and the create event type to the generic administrative base creator,
 * which holds all of the event-building logic.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators
{

    /// <summary>
    /// The "Receivers" include path has the base class load each message type's receivers along
    /// with it.
    /// </summary>
    internal class MessageTypeSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<MessageType, MessageTypeInputFormContract>, IMessageTypeSynchronizationEventCreator
    {
        /// <summary>
        /// MessageTypeSynchronizationEventCreator constructor
        /// </summary>
        public MessageTypeSynchronizationEventCreator(IRepository<MessageType> repository)
            : base(repository, SynchronizationCreatorOrderEnum.Administration_MessageType, SynchronizationEventCategory.MessageType, SynchronizationEventType.MessageType_Create, getEntitiesIncludePropertyPaths: new[] { "Receivers" })
        { }
    }
}
