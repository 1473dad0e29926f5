/*
 * Turns a MessageDto describing an incoming message into a persisted message, carrying over
 * external identifiers, dates, flags, view status and favourite roles from the DTO. CreateMessage
 * fetches the synchronization context, a calculated timestamp and the operating user, then fills a
 * MessageBuilder with fixed and DTO values. Mission, parent and type are added only when the DTO
 * has them. The built message then goes through templates, sender and receiver handling,
 * persistence, a change event, synchronization bookkeeping and a history entry, in that order.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageCreators;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Services.Messages.Internal.MessageBuilding;
using DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Messages.Internal.MessageCreators
{
    internal class ElsMessageCreator : BaseMessageCreator, IMessageCreator
    {
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

        public MessageCategoryEnum MessageCategory => MessageCategoryEnum.ElsMessage;

        /// <summary>
        /// The base class receives the receiver and sender repositories in the opposite order to
        /// this constructor's parameters.
        /// </summary>
        public ElsMessageCreator(IRepository<MessageSender> messageSenderRepository, IRepository<MessageReceiver> messageReceiverRepository, IRepository<Message> messageRepository, IMessageOperationContext messageOperationContext, IMessageHistoryAddingSubservice messageHistoryAddingSubservice, IMessageSynchronizationContextProvider messageSynchronizationContextProvider, IMessageDateTimeProvider messageDateTimeProvider, IMessageOperatingUserProvider messageOperatingUserProvider)
            : base(messageReceiverRepository, messageSenderRepository)
        {
            this.messageRepository = messageRepository;
            this.messageOperationContext = messageOperationContext;
            this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageDateTimeProvider = messageDateTimeProvider;
            this.messageOperatingUserProvider = messageOperatingUserProvider;
        }

        /// <summary>
        /// No null checks are made here, so a null DTO fails with a NullReferenceException as soon
        /// as MissionId is read. No transport-way calculation is done; the transport way is fixed
        /// to System.
        /// </summary>
        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            var synchronizationContext = messageSynchronizationContextProvider.GetContext();
            // One timestamp is taken up front and serves as the fallback for both the creation
            // date and the external modification date.
            var date = await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);
            var messageOperatingUser = await messageOperatingUserProvider.Get();
            var messageBuilder = new MessageBuilder();
            messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
            messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
            messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
            messageBuilder.Add(new MessageTextDefinition(messageDto.Text));
            messageBuilder.Add(new MessageCategoryDefinition(MessageCategoryEnum.ElsMessage));
            messageBuilder.Add(new MessageAccuracyDefinition(MessageAccuracyEnum.Exact));
            messageBuilder.Add(new MessageDirectionDefinition(MessageDirectionEnum.Incoming));

            // The mission link is optional here; without a MissionId the message is built with no
            // mission definition at all.
            if (messageDto.MissionId.HasValue)
            {
                messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
            }

            messageBuilder.Add(new MessagePriorityDefinition(messageDto.Priority));
            messageBuilder.Add(new MessageTransportWayDefinition(MessageTransportWayEnum.System));
            messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
            messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));
            messageBuilder.Add(new MessageViewStatusDefinition(messageDto.ViewStatus));
            // Sending is always treated as synchronous for these messages. For example, if
            // DateCreated is null and ExternalDateModified is set, the status date becomes the
            // calculated timestamp while the external modified date keeps the DTO value.
            messageBuilder.AddStatusAndDate(messageDto.Status, messageDto.DateCreated ?? date, false, messageDto.IsStorybookMessagePrint);
            messageBuilder.Add(new MessageExternalDateModifiedDefinition(messageDto.ExternalDateModified ?? date));
            messageBuilder.Add(new MessageExternalIdDefinition(messageDto.ExternalId));
            messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
            messageBuilder.Add(new MessageIsPressReleaseDefinition(messageDto.IsPressRelease));
            messageBuilder.Add(new MessageIsNewsDefinition(messageDto.IsNewsMessage));
            messageBuilder.Add(new MessageIsSituationReportDefinition(messageDto.IsSituationReport));
            messageBuilder.Add(new MessageFavouriteForRolesDefinition(messageDto.FavouriteForRoleIds));

            // The parent and the type are added only when present, so a DTO without them leaves
            // those definitions out of the builder.
            if (messageDto.ParentMessageId.HasValue)
            {
                messageBuilder.Add(new MessageParentMessageDefinition(messageDto.ParentMessageId.Value));
            }

            if (messageDto.MessageTypeId.HasValue)
            {
                messageBuilder.Add(new MessageTypeAndSubtypeDefinition(messageDto.MessageTypeId.Value));
            }

            var message = messageBuilder.Create();
            // The variable is reassigned because templates may replace the instance; persistence
            // and all later steps use the templated result.
            message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);
            var newSenderAndReceivers = await AddNewSendersAndReceiversIfAnyExist(message);
            // The new id links the change event and the history entry, which is why both follow
            // this call.
            var messageId = await messageRepository.AddAsync(message);
            messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                messageId: messageId,
                message: message,
                actionType: ActionTypeEnum.Add,
                changeType: null,
                newMessageSenders: newSenderAndReceivers.Senders,
                newMessageReceivers: newSenderAndReceivers.Receivers));

            synchronizationContext.AddMessageCreationInformation(message);
            // The history entry uses the status and view status as set on the final message, not
            // the DTO values directly.
            await messageHistoryAddingSubservice.Add(messageId, message.Status, message.ViewStatus, messageOperatingUser);
            return message;
        }
    }
}
