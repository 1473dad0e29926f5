/*
 * Builds, stores and announces an outgoing completion-information message that answers an existing
 * parent message. CreateMessage validates the DTO, works out the transport way when a receiver is
 * given, and fills a MessageBuilder with creator, category, routing, parent and status data. The
 * synchronization context then gets a chance to apply templates to the built message. The result
 * is persisted, a change event is queued on the shared operation context, the creation is recorded
 * in the synchronization context, and a history entry is written. The event and history steps need
 * the id returned by the repository, so they must follow AddAsync.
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
using DomainServices.Services.Messages.Synchronization;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Messages.Internal.MessageCreators
{
    internal class CompletionInformationCreator : BaseMessageCreator, IMessageCreator
    {
        /// <summary>
        /// Category handed to the transport-way calculation; the builder below sets the same
        /// category explicitly.
        /// </summary>
        public MessageCategoryEnum MessageCategory => MessageCategoryEnum.CompletionInformation;

        private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
        private readonly IRepository<Message> messageRepository;
        private readonly IRepository<MessageType> messageTypeRepository;

        private readonly IMessageOperationContext messageOperationContext;

        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        private readonly IMessageDateTimeProvider messageDateTimeProvider;

        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

        /// <summary>
        /// The receiver and sender repositories go to the base class; the rest are kept in fields
        /// for CreateMessage.
        /// </summary>
        public CompletionInformationCreator(
            IRepository<MessageReceiver> messageReceiverRepository,
            IRepository<MessageSender> messageSenderRepository,
            IMessageTransportWaySubservice messageTransportWaySubservice,
            IRepository<Message> messageRepository,
            IRepository<MessageType> messageTypeRepository,
            IMessageOperationContext messageOperationContext,
            IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IMessageDateTimeProvider messageDateTimeProvider,
            IMessageOperatingUserProvider messageOperatingUserProvider)
            : base(
                messageReceiverRepository,
                messageSenderRepository)
        {
            this.messageTransportWaySubservice = messageTransportWaySubservice;
            this.messageRepository = messageRepository;
            this.messageTypeRepository = messageTypeRepository;
            this.messageOperationContext = messageOperationContext;
            this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageDateTimeProvider = messageDateTimeProvider;
            this.messageOperatingUserProvider = messageOperatingUserProvider;
        }

        /// <summary>
        /// Example: with Receiver null no transport way is calculated, so the way falls back to
        /// messageDto.TransportWay and the asynchronous-send flag to false.
        /// </summary>
        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            // Runs first so that the later .Value on ParentMessageId and the date lookup by
            // MissionId only see validated input.
            CheckForNulls(messageDto);
            // Fetched once and used twice: for templates after building and for recording the
            // creation after persisting.
            var synchronizationContext = this.messageSynchronizationContextProvider.GetContext();

            var transportWayResult = messageDto.Receiver == null ? null : await this.messageTransportWaySubservice.CalculateTransportWayForReceiver(messageDto, this.MessageCategory);
            var messageOperatingUser = await this.messageOperatingUserProvider.Get();

            var messageBuilder = new MessageBuilder();
            messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
            messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
            messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
            messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
            messageBuilder.Add(new MessageCategoryDefinition(MessageCategoryEnum.CompletionInformation));
            messageBuilder.Add(new MessageAccuracyDefinition(MessageAccuracyEnum.Content));
            messageBuilder.Add(new MessageDirectionDefinition(MessageDirectionEnum.Outgoing));
            // A calculated way wins over the DTO value; the DTO value is used only when no
            // receiver was given.
            messageBuilder.Add(new MessageTransportWayDefinition(transportWayResult?.MessageTransportWay ?? messageDto.TransportWay)); // if InternetMessengerTransport can't send message TransportWay is changed
            messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));
            messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
            // CheckForNulls has already rejected a null ParentMessageId, so .Value always has a
            // value here.
            messageBuilder.Add(new MessageParentMessageDefinition(messageDto.ParentMessageId.Value));
            messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
            // View status starts at None, and this is the value later written to the history
            // entry.
            messageBuilder.Add(new MessageViewStatusDefinition(MessageViewStatusEnum.None));
            messageBuilder.Add(new MessagePriorityDefinition(messageDto.Priority));

            var currentDate = await this.messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);
            // With no calculated transport way, the message is treated as not sent asynchronously.
            messageBuilder.AddStatusAndDate(
                messageDto.Status,
                currentDate,
                transportWayResult?.IsSentAsynchronously ?? false,
                messageDto.IsStorybookMessagePrint);

            var message = messageBuilder.Create();
            // Reassigned because the template step returns the message to use; every later step
            // works on that returned instance.
            message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);

            // Collects the senders and receivers the base class treats as new, so the change event
            // below can report them.
            var newSenderAndReceivers = await this.AddNewSendersAndReceiversIfAnyExist(message);
            var messageId = await this.messageRepository.AddAsync(message);

            this.messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                messageId,
                message,
                actionType: ActionTypeEnum.Add,
                changeType: null,
                newMessageSenders: newSenderAndReceivers.Senders,
                newMessageReceivers: newSenderAndReceivers.Receivers));

            // Runs after persisting, so the recorded message is the one that was stored.
            synchronizationContext.AddMessageCreationInformation(message);

            // History takes Status and ViewStatus from the built message, not from the DTO, so it
            // reflects what the builder and templates produced.
            await messageHistoryAddingSubservice.Add(messageId, message.Status, message.ViewStatus, messageOperatingUser);

            return message;
        }

        /// <summary>
        /// Throws ArgumentNullException naming the missing member, for example "ParentMessageId";
        /// Receiver and Sender are not checked here, and Receiver may be null.
        /// </summary>
        private static void CheckForNulls(MessageDto messageDto)
        {
            if (messageDto == null) { throw new ArgumentNullException(nameof(messageDto)); }
            if (messageDto.Attachments == null) { throw new ArgumentNullException(nameof(messageDto.Attachments)); }
            if (messageDto.ParentMessageId == null) { throw new ArgumentNullException(nameof(messageDto.ParentMessageId)); }
            if (messageDto.MissionId == null) { throw new ArgumentNullException(nameof(messageDto.MissionId)); }
        }
    }
}
