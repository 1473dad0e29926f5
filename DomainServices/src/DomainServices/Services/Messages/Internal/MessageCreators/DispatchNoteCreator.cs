/*
 * Builds, stores and announces an outgoing dispatch-note message for a mission from a MessageDto.
 * CreateMessage validates the DTO, resolves the operating user and the sending timing, fills a
 * MessageBuilder with fixed and DTO-supplied values, and lets the synchronization context adjust
 * the built message before it is persisted. Once the repository returns the new id, the creator
 * records a change event, registers the creation with the synchronization context and writes the
 * first history entry, in that order. The receiver and sender repositories pass straight through
 * to the base class, which handles the sender and receiver step.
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
    internal class DispatchNoteCreator : BaseMessageCreator, IMessageCreator
    {
        private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;
        /// <summary>
        /// The category is fixed and used twice: it is passed to the transport-way calculation and
        /// written into the message, so both always agree.
        /// </summary>
        public MessageCategoryEnum MessageCategory => MessageCategoryEnum.DispatchNote;

        public DispatchNoteCreator(IRepository<MessageReceiver> messageReceiverRepository
            , IRepository<MessageSender> messageSenderRepository
            , IMessageTransportWaySubservice messageTransportWaySubservice
            , IRepository<Message> messageRepository
            , IMessageOperationContext messageOperationContext
            , IMessageHistoryAddingSubservice messageHistoryAddingSubservice
            , IMessageSynchronizationContextProvider messageSynchronizationContextProvider
            , IMessageDateTimeProvider messageDateTimeProvider
            , IMessageOperatingUserProvider messageOperatingUserProvider)
            : base(messageReceiverRepository, messageSenderRepository)
        {
            this.messageTransportWaySubservice = messageTransportWaySubservice;
            this.messageRepository = messageRepository;
            this.messageOperationContext = messageOperationContext;
            this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageDateTimeProvider = messageDateTimeProvider;
            this.messageOperatingUserProvider = messageOperatingUserProvider;
        }

        /// <summary>
        /// The DTO, Receiver, Sender, Attachments and MissionId must all be non-null, or an
        /// ArgumentNullException is thrown before any service is called. The method returns the
        /// same message instance that was persisted, after templates were applied.
        /// </summary>
        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            CheckForNulls(messageDto);
            var synchronizationContext = messageSynchronizationContextProvider.GetContext();

            // This overwrites the caller's own DTO, so the transport-way calculation sees System
            // and the caller also observes the change afterwards.
            messageDto.TransportWay = MessageTransportWayEnum.System;
            // The IsSentAsynchronously flag from this result, together with the DTO status,
            // decides how AddStatusAndDate stamps the message.
            var transportWayResult = await messageTransportWaySubservice.CalculateTransportWayForReceiver(messageDto, MessageCategory);

            var messageOperatingUser = await messageOperatingUserProvider.Get();

            var messageBuilder = new MessageBuilder();
            messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
            messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
            messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
            messageBuilder.Add(new MessageTextDefinition(messageDto.Text));
            messageBuilder.Add(new MessageCategoryDefinition(MessageCategory));
            messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
            messageBuilder.Add(new MessageAccuracyDefinition(MessageAccuracyEnum.Exact));
            messageBuilder.Add(new MessageDirectionDefinition(MessageDirectionEnum.Outgoing));
            messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
            messageBuilder.Add(new MessagePriorityDefinition(MessagePriorityEnum.Normal));
            messageBuilder.Add(new MessageTransportWayDefinition(MessageTransportWayEnum.System));
            messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
            messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));
            // The timestamp comes from the date-time provider keyed by the mission id, which
            // CheckForNulls has already guaranteed is set.
            var date = await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);
            messageBuilder.AddStatusAndDate(messageDto.Status, date, transportWayResult.IsSentAsynchronously, messageDto.IsStorybookMessagePrint);

            var message = messageBuilder.Create();
            // Templates may hand back a different instance, so the variable is reassigned.
            // Everything after this point, including the stored row, uses the templated message.
            message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);

            // This runs before AddAsync, and its Senders and Receivers lists are reported in the
            // change event below.
            var newSenderAndReceivers = await AddNewSendersAndReceiversIfAnyExist(message);

            // Both the change event and the history entry need the id returned here, so those
            // steps must stay after this call.
            var messageId = await messageRepository.AddAsync(message);

            messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                messageId: messageId,
                message: message,
                actionType: ActionTypeEnum.Add,
                changeType: null,
                newMessageSenders: newSenderAndReceivers.Senders,
                newMessageReceivers: newSenderAndReceivers.Receivers));

            synchronizationContext.AddMessageCreationInformation(message);

            // History records the status and view status as they ended up on the message after
            // building and templating. It is attributed to the same operating user who was written
            // as creator.
            await messageHistoryAddingSubservice.Add(messageId, message.Status, message.ViewStatus, messageOperatingUser);
            return message;
        }

        /// <summary>
        /// The checks run in order and stop at the first null. For example, a DTO missing both
        /// Sender and MissionId reports Sender.
        /// </summary>
        private static void CheckForNulls(MessageDto messageDto)
        {
            if (messageDto == null)
            {
                throw new ArgumentNullException(nameof(messageDto));
            }

            if (messageDto.Receiver == null)
            {
                throw new ArgumentNullException(nameof(messageDto.Receiver));
            }

            if (messageDto.Sender == null)
            {
                throw new ArgumentNullException(nameof(messageDto.Sender));
            }

            if (messageDto.Attachments == null)
            {
                throw new ArgumentNullException(nameof(messageDto.Attachments));
            }

            if (messageDto.MissionId == null)
            {
                throw new ArgumentNullException(nameof(messageDto.MissionId));
            }
        }
    }
}
