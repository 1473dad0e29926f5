/*
 * Creates and persists an incoming external message from a MessageDto, including its map position,
 * an optional reminder, an optional external modification date and every attachment. CreateMessage
 * validates the DTO, computes the transport way for the receiver, loads the operating user and
 * fills a MessageBuilder. Whether the message joins a mission and keeps the DTO status depends on
 * whether a parent message is being forwarded. After building, the message passes through
 * synchronization templates, sender and receiver handling and the repository, and the returned id
 * drives the change event and the history entry.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Access;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageCreators;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Services.Messages.Internal.MessageBuilding;
using DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Messages.Internal.MessageCreators
{
    internal class ExternalMessageCreator : BaseMessageCreator, IMessageCreator
    {
        private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
        private readonly IRepository<Message> messageRepository;
        private readonly IAssignMessageNumberRequestContainer assignMessageNumberRequestContainer;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;
        /// <summary>
        /// The category is used both for the transport-way calculation and as the category written
        /// into the message.
        /// </summary>
        public MessageCategoryEnum MessageCategory => MessageCategoryEnum.ExternalMessage;

        public ExternalMessageCreator(IRepository<MessageReceiver> messageReceiverRepository,
            IRepository<MessageSender> messageSenderRepository,
            IRepository<Message> messageRepository,
            IAssignMessageNumberRequestContainer assignMessageNumberRequestContainer,
            IMessageTransportWaySubservice messageTransportWaySubservice,
            IMessageOperationContext messageOperationContext,
            IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IMessageDateTimeProvider messageDateTimeProvider,
            IMessageOperatingUserProvider messageOperatingUserProvider)
            : base(messageReceiverRepository, messageSenderRepository)
        {
            this.assignMessageNumberRequestContainer = assignMessageNumberRequestContainer;
            this.messageRepository = messageRepository;
            this.messageTransportWaySubservice = messageTransportWaySubservice;
            this.messageOperationContext = messageOperationContext;
            this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageDateTimeProvider = messageDateTimeProvider;
            this.messageOperatingUserProvider = messageOperatingUserProvider;
        }

        /// <summary>
        /// An ArgumentNullException is thrown when the DTO, Receiver, Sender or Attachments is
        /// null. MissionId is not checked, because only the forwarding path attaches a mission.
        /// </summary>
        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            CheckForNulls(messageDto);
            var synchronizationContext = messageSynchronizationContextProvider.GetContext();
            // Both the transport way stored on the message and the asynchronous-sending flag used
            // on the forwarding path come from this result.
            var transportWayResult = await messageTransportWaySubservice.CalculateTransportWayForReceiver(messageDto, MessageCategory);
            var messageOperatingUser = await messageOperatingUserProvider.Get();
            var messageBuilder = new MessageBuilder();
            messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
            messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
            messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
            messageBuilder.Add(new MessageTextDefinition(messageDto.Text));
            messageBuilder.Add(new MessageCategoryDefinition(MessageCategory));
            messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
            messageBuilder.Add(new MessageDirectionDefinition(MessageDirectionEnum.Incoming));
            messageBuilder.Add(new MessagePriorityDefinition(messageDto.Priority));
            messageBuilder.Add(new MessageTransportWayDefinition(transportWayResult.MessageTransportWay));
            messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));
            messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
            // CreatedBy, ExternalId and Accuracy are all taken from the DTO as given, with no
            // fallback values.
            messageBuilder.Add(new MessageCreatedByDefinition(messageDto.CreatedBy));
            messageBuilder.Add(new MessageExternalIdDefinition(messageDto.ExternalId));
            messageBuilder.Add(new MessageAccuracyDefinition(messageDto.Accuracy));

            // The reminder and the external modification date are optional; a null leaves the
            // corresponding definition out of the builder.
            if (messageDto.DateReminder != null) messageBuilder.Add(new MessageReminderDefinition(messageDto.DateReminder.Value));
            if (messageDto.ExternalDateModified != null) messageBuilder.Add(new MessageExternalDateModifiedDefinition(messageDto.ExternalDateModified.Value));

            // Longitude, latitude and address are combined into a single GeoLocation and always
            // added, whatever values the DTO holds.
            var mapPosition = new GeoLocation(messageDto.MapLongitude, messageDto.MapLatitude, messageDto.MapAddress);
            messageBuilder.Add(new MessageMapPositionDefinition(mapPosition));

            // The date is computed before the branch below because both status paths need it.
            var date = await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);

            // On the forwarding path, the message gets the mission id and the DTO status through
            // AddStatusAndDate. Otherwise it starts as Open at the calculated date, with no
            // mission id, and the asynchronous and storybook-print flags are not used.
            if (messageDto.IsParentMessageBeingForwarded)
            {
                messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
                messageBuilder.AddStatusAndDate(messageDto.Status, date, transportWayResult.IsSentAsynchronously, messageDto.IsStorybookMessagePrint);
            }
            else
            {
                messageBuilder.Add(new MessageStatusDefinition(MessageStatusEnum.Open, date));
            }

            if (messageDto.ParentMessageId.HasValue)
            {
                messageBuilder.Add(new MessageParentMessageDefinition(messageDto.ParentMessageId.Value));
            }

            // CheckForNulls guarantees Attachments is non-null. An empty list adds no definitions,
            // while three attachments add three.
            foreach (var attachment in messageDto.Attachments)
            {
                messageBuilder.Add(new MessageAttachmentDefinition(attachment));
            }

            var message = messageBuilder.Create();
            // The variable is reassigned because templates can return another instance, and that
            // instance is what gets stored.
            message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);

            // This must run before AddAsync so that its Senders and Receivers lists can go into
            // the change event.
            var newSenderAndReceivers = await AddNewSendersAndReceiversIfAnyExist(message);

            // The id from AddAsync feeds the change event and the history entry, so both must stay
            // after this call.
            var messageId = await messageRepository.AddAsync(message);

            messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                messageId: messageId,
                message: message,
                actionType: ActionTypeEnum.Add,
                changeType: null,
                newMessageSenders: newSenderAndReceivers.Senders,
                newMessageReceivers: newSenderAndReceivers.Receivers));

            synchronizationContext.AddMessageCreationInformation(message);

            // History is written last, with the final status and view status and the same
            // operating user who was recorded as creator.
            await messageHistoryAddingSubservice.Add(messageId, message.Status, message.ViewStatus, messageOperatingUser);
            return message;
        }

        /// <summary>
        /// The checks stop at the first null found. For example, a DTO lacking both Receiver and
        /// Attachments reports Receiver.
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
        }
    }
}
