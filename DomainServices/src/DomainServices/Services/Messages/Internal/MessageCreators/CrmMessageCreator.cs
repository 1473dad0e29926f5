/*
 * Builds, stores and announces an outgoing CRM task message with text, accuracy, map position and
 * optional priority, parent and reminder. CreateMessage requires a receiver and a sender, so the
 * transport way is always calculated, and the way and asynchronous-send flag come straight from
 * that result. Optional values become builder definitions only when present. After building, the
 * message passes through the synchronization templates and is persisted. A change event and a
 * history entry are then recorded, both using the id returned by the repository.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageCreators;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Services.Messages.Internal.MessageBuilding;
using DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;
using DomainServices.Services.Messages.Synchronization;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Messages.Internal.MessageCreators
{
    internal class CrmMessageCreator : BaseMessageCreator, IMessageCreator
    {
        /// <summary>
        /// Category handed to the transport-way calculation and also set explicitly on the builder.
        /// </summary>
        public MessageCategoryEnum MessageCategory => MessageCategoryEnum.CrmTask;
        
        private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
        private readonly IRepository<Message> messageRepository;

        private readonly IMessageOperationContext messageOperationContext;

        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;
        
        /// <summary>
        /// Takes the sender repository first but passes the receiver repository first to the base
        /// constructor, so any reordering must keep the base argument order.
        /// </summary>
        public CrmMessageCreator(
            IRepository<MessageSender> messageSenderRepository,
            IRepository<MessageReceiver> messageReceiverRepository,
            IMessageTransportWaySubservice messageTransportWaySubservice,
            IRepository<Message> messageRepository,
            IMessageOperationContext messageOperationContext,
            IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IMessageDateTimeProvider messageDateTimeProvider,
            IMessageOperatingUserProvider messageOperatingUserProvider) : base(messageReceiverRepository, messageSenderRepository)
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
        /// Unlike the completion creators, there is no fallback for the transport way: Receiver is
        /// required, so a result is always calculated.
        /// </summary>
        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            CheckForNulls(messageDto);
            var synchronizationContext = this.messageSynchronizationContextProvider.GetContext();

            // CheckForNulls guarantees a Receiver, so the calculation always runs, and its result
            // is used without null checks below.
            var transportWayResult = await this.messageTransportWaySubservice.CalculateTransportWayForReceiver(messageDto, this.MessageCategory);
            var messageOperatingUser = await this.messageOperatingUserProvider.Get();

            var messageBuilder = new MessageBuilder();
            messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
            messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
            messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
            messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
            messageBuilder.Add(new MessageCategoryDefinition(MessageCategoryEnum.CrmTask));
            messageBuilder.Add(new MessageDirectionDefinition(MessageDirectionEnum.Outgoing));
            messageBuilder.Add(new MessageTransportWayDefinition(transportWayResult.MessageTransportWay));
            messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));
            messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
            messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
            // The cast cannot fail on null, because CheckForNulls rejects a null CrmTaskId.
            messageBuilder.Add(new MessageCrmTaskDefinition((Guid)messageDto.CrmTaskId));
            // Uses the non-nullable text definition, unlike the nullable one in the
            // completion-note path.
            messageBuilder.Add(new MessageTextDefinition(messageDto.Text));
            messageBuilder.Add(new MessageAccuracyDefinition(messageDto.Accuracy));
            // A priority definition is added only when a priority is given; otherwise the message
            // has none.
            if (messageDto.Priority.HasValue)
            {
                messageBuilder.Add(new MessagePriorityDefinition(messageDto.Priority));
            }

            // The position is always added, even when the DTO's map fields carry no values. Note
            // that longitude comes before latitude in the constructor.
            var mapPosition = new GeoLocation(messageDto.MapLongitude, messageDto.MapLatitude, messageDto.MapAddress);
            messageBuilder.Add(new MessageMapPositionDefinition(mapPosition));

            var currentDate = await this.messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);
            // The asynchronous-send flag comes directly from the calculated transport way, with no
            // fallback.
            messageBuilder.AddStatusAndDate(
                messageDto.Status,
                currentDate,
                transportWayResult.IsSentAsynchronously,
                messageDto.IsStorybookMessagePrint);

            // A parent is optional here, unlike the completion creators, which require one.
            if (messageDto.ParentMessageId.HasValue)
            {
                messageBuilder.Add(new MessageParentMessageDefinition((Guid)messageDto.ParentMessageId));
            }

            // A reminder definition is added only when the DTO carries a reminder date.
            if (messageDto.DateReminder.HasValue)
            {
                messageBuilder.Add(new MessageReminderDefinition((DateTime)messageDto.DateReminder));
            }

            var message = messageBuilder.Create();
            // Reassigned because the template step returns the message to use from here on.
            message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);
            
            // Collects the senders and receivers the base class treats as new, for the change
            // event.
            var newSenderAndReceivers = await this.AddNewSendersAndReceiversIfAnyExist(message);
            var messageId = await this.messageRepository.AddAsync(message);

            this.messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                messageId,
                message,
                actionType: ActionTypeEnum.Add,
                changeType: null,
                newMessageSenders: newSenderAndReceivers.Senders,
                newMessageReceivers: newSenderAndReceivers.Receivers));

            synchronizationContext.AddMessageCreationInformation(message);

            // History uses Status and ViewStatus from the built message.
            await messageHistoryAddingSubservice.Add(messageId, message.Status, message.ViewStatus, messageOperatingUser);
            
            return message;
        }

        /// <summary>
        /// Stricter than the completion creators: Receiver, Sender and CrmTaskId are required, but
        /// ParentMessageId is not.
        /// </summary>
        private static void CheckForNulls(MessageDto messageDto)
        {
            if (messageDto == null) { throw new ArgumentNullException(nameof(messageDto)); }
            if (messageDto.Receiver == null) { throw new ArgumentNullException(nameof(messageDto.Receiver)); }
            if (messageDto.Sender == null) { throw new ArgumentNullException(nameof(messageDto.Sender)); }
            if (messageDto.Attachments == null) { throw new ArgumentNullException(nameof(messageDto.Attachments)); }
            if (messageDto.CrmTaskId == null) { throw new ArgumentNullException(nameof(messageDto.CrmTaskId)); }
            if (messageDto.MissionId == null) { throw new ArgumentNullException(nameof(messageDto.MissionId)); }
        }
    }
}
