/*
 * Builds, stores and announces an outgoing completion-note message tied to a parent message.
 * CreateMessage validates the DTO, chooses the body text, and adds a text definition that includes
 * type text from IMessageTypeTextFormatterService when a message type is set. It then fills the
 * builder with creator, routing, parent, attachment and status data. When the receiver is a text
 * receiver holding an e-mail address, the body is rebuilt by GetFormattedBodyForIncomingEmail,
 * which appends a localized quote of the original message. After building, the same persist,
 * change-event, synchronization and history sequence runs. That sequence must follow AddAsync,
 * because each of those steps uses the returned id or the stored message.
 */
using System.Text;
using Common;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageCreators;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Services.Messages.Internal.MessageBuilding;
using DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;
using DomainServices.Services.Messages.Synchronization;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Messages.Internal.MessageCreators
{
    internal class CompletionNoteCreator : BaseMessageCreator, IMessageCreator
    {
        /// <summary>
        /// Category handed to the transport-way calculation; the builder sets the same category
        /// explicitly.
        /// </summary>
        public MessageCategoryEnum MessageCategory => MessageCategoryEnum.CompletionNote;

        /// <summary>
        /// Supplies the localized labels used in the quoted e-mail body.
        /// </summary>
        private readonly ILocalizationProvider localizationProvider;

        private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
        private readonly IRepository<Message> messageRepository;
        private readonly IRepository<MessageType> messageTypeRepository;

        private readonly IMessageOperationContext messageOperationContext;

        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        private readonly IMessageDateTimeProvider messageDateTimeProvider;

        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;
        /// <summary>
        /// Produces the type-specific text that is paired with the body when a MessageTypeId is
        /// present.
        /// </summary>
        private readonly IMessageTypeTextFormatterService messageTypeTextFormatterService;

        public CompletionNoteCreator(
            IRepository<MessageReceiver> messageReceiverRepository,
            IRepository<MessageSender> messageSenderRepository,
            ILocalizationProvider localizationProvider,
            IMessageTransportWaySubservice messageTransportWaySubservice,
            IRepository<Message> messageRepository,
            IRepository<MessageType> messageTypeRepository,
            IMessageOperationContext messageOperationContext,
            IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IMessageDateTimeProvider messageDateTimeProvider,
            IMessageOperatingUserProvider messageOperatingUserProvider,
            IMessageTypeTextFormatterService messageTypeTextFormatterService)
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
            this.messageTypeTextFormatterService = messageTypeTextFormatterService;
            this.localizationProvider = localizationProvider;
        }

        /// <summary>
        /// Example: with Receiver null, the transport way falls back to messageDto.TransportWay and
        /// the asynchronous-send flag to false.
        /// </summary>
        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            CheckForNulls(messageDto);
            var synchronizationContext = this.messageSynchronizationContextProvider.GetContext();

            var transportWayResult = messageDto.Receiver == null ? null : await this.messageTransportWaySubservice.CalculateTransportWayForReceiver(messageDto, this.MessageCategory);
            var messageOperatingUser = await this.messageOperatingUserProvider.Get();

            var messageBuilder = new MessageBuilder();

            // Starts as the DTO text and is replaced only in the e-mail case below.
            var MessageText = messageDto.Text;
            //Formatting Body only for incoming email message
            if(messageDto.Receiver is TextMessageReceiverDto textReceiver)
            {
                // Both conditions must hold: the receiver text must pass EmailHelper.IsEmail and
                // the DTO text must not be blank. If the DTO text is empty or whitespace, the body
                // stays as it is.
                if(EmailHelper.IsEmail(textReceiver.Text) && !string.IsNullOrWhiteSpace(messageDto.Text))
                {
                    // The formatted body contains messageDto.Text followed by the quoted original
                    // message.
                    MessageText = GetFormattedBodyForIncomingEmail(messageDto);
                }               
            }

            if (messageDto.MessageTypeId.HasValue)
            {
                // ParentMessageId was checked non-null in CheckForNulls, so .Value is available
                // for the type text lookup.
                messageBuilder.Add(new MessageNullableTextWithTypeDefinition(
                    MessageText, 
                    await messageTypeTextFormatterService.GetText(messageDto.ParentMessageId.Value, messageDto.MessageTypeId, messageDto.MessageSubTypeId)));
            }
            else
            {
                // Without a message type, only the body text is stored, and it may be null.
                messageBuilder.Add(new MessageNullableTextDefinition(MessageText));

                //Message WHOUGHT may be without some text, but in system we need it
                if (string.IsNullOrEmpty(MessageText)) { messageDto.Status = MessageStatusEnum.Sent; }
            }

            messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
            messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
            messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
            messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
            messageBuilder.Add(new MessageCategoryDefinition(MessageCategoryEnum.CompletionNote));
            messageBuilder.Add(new MessageAccuracyDefinition(MessageAccuracyEnum.Content));
            messageBuilder.Add(new MessageDirectionDefinition(MessageDirectionEnum.Outgoing));
            // A calculated way wins over the DTO value; the DTO value applies only when no
            // receiver was given.
            messageBuilder.Add(new MessageTransportWayDefinition(transportWayResult?.MessageTransportWay ?? messageDto.TransportWay)); // if InternetMessengerTransport can't send message TransportWay is changed
            messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));
            messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
            messageBuilder.Add(new MessageParentMessageDefinition(messageDto.ParentMessageId.Value));
            messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
            messageBuilder.Add(new MessagePriorityDefinition(messageDto.Priority));

            // Attachments is guaranteed non-null by CheckForNulls; an empty list simply adds no
            // attachment definitions.
            foreach (var attachment in messageDto.Attachments)
            {
                messageBuilder.Add(new MessageAttachmentDefinition(attachment));
            }

            var currentDate = await this.messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);
            // Must come after the status override above, because it reads messageDto.Status.
            messageBuilder.AddStatusAndDate(
                messageDto.Status,
                currentDate,
                transportWayResult?.IsSentAsynchronously ?? false,
                messageDto.IsStorybookMessagePrint);

            var message = messageBuilder.Create();
            // Reassigned because the template step returns the message used from here on.
            message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);

            // Collects the senders and receivers the base class treats as new, so the change event
            // can report them.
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

            // History records Status and ViewStatus from the built message, not from the DTO.
            await messageHistoryAddingSubservice.Add(messageId, message.Status, message.ViewStatus, messageOperatingUser);

            return message;
        }

        /// <summary>
        /// Throws ArgumentNullException naming the missing member; Receiver and Sender are not
        /// required here.
        /// </summary>
        private static void CheckForNulls(MessageDto messageDto)
        {
            if (messageDto == null) { throw new ArgumentNullException(nameof(messageDto)); }
            if (messageDto.Attachments == null) { throw new ArgumentNullException(nameof(messageDto.Attachments)); }
            if (messageDto.ParentMessageId == null) { throw new ArgumentNullException(nameof(messageDto.ParentMessageId)); }
            if (messageDto.MissionId == null) { throw new ArgumentNullException(nameof(messageDto.MissionId)); }
        }

        /// <summary>
        /// Body layout: the reply text, blank lines, a localized "original message" heading,
        /// localized From, Sent and To lines, more blank lines, the original category followed by a
        /// colon, and finally the original text.
        /// </summary>
        private string GetFormattedBodyForIncomingEmail(MessageDto messageDto)
        {
            var message = new StringBuilder();

            message.AppendLine(messageDto.Text);
            // AppendLine of Environment.NewLine writes two line breaks, which separates the reply
            // from the quoted block.
            message.AppendLine(Environment.NewLine);
            message.AppendLine(localizationProvider.GetLocalizedValue("EmailOriginalMessage"));
            message.AppendLine($"{localizationProvider.GetLocalizedValue("EmailFrom")}: {messageDto.OriginalMessageSender}");
            // The creation date is put into the string with its default string conversion, so its
            // format follows the current culture.
            message.AppendLine($"{localizationProvider.GetLocalizedValue("EmailSent")}: {messageDto.OriginalMessageDateCreated}");
            message.AppendLine($"{localizationProvider.GetLocalizedValue("EmailTo")}: {messageDto.OriginalMessageReceiver}");
            message.AppendLine(Environment.NewLine);
            
            // The category is written as its enum name, followed by a colon.
            message.AppendLine($"{messageDto.OriginalMessageCategory}:");
            message.AppendLine($"{messageDto.OriginalMessageText}");

            return message.ToString();            
        }
    }
}
