/*
 * Builds and stores a processing-note message that is always attached to a parent message.
 * CreateMessage checks the DTO, then resolves the transport way, the operating user and the note
 * text. It feeds a series of definitions into a MessageBuilder and creates the message. It then
 * lets the synchronization context apply creation templates, registers new senders and receivers
 * through the base class, persists the message, queues a change event, records synchronization
 * information and writes a history entry. Persisting has to come before the change event and the
 * history entry, because both use the id that AddAsync returns.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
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
    internal class ProcessingNoteCreator : BaseMessageCreator, IMessageCreator
    {
        private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
        private readonly IRepository<Message> messageRepository;
        private readonly IRepository<MessageType> messageTypeRepository;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;
        private readonly IMessageTypeTextFormatterService messageTypeTextFormatterService;
        private readonly ILocalizationProvider localizationProvider;

        /// <summary>
        /// Fixed category of this creator; it is also passed to the transport way calculation, so
        /// the way is worked out for processing notes.
        /// </summary>
        public MessageCategoryEnum MessageCategory => MessageCategoryEnum.ProcessingNote;

        public ProcessingNoteCreator(IRepository<MessageReceiver> messageReceiverRepository,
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
            : base(messageReceiverRepository, messageSenderRepository)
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
        /// Returns the created message instance after templates have been applied, which may differ
        /// from the one the builder produced.
        /// </summary>
        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            // Throws before any service is called, and guarantees ParentMessageId and MissionId
            // are set, so the later ParentMessageId.Value reads cannot fail.
            CheckForNulls(messageDto);

            // The same context is used twice: to apply creation templates after the message is
            // built, and to record the creation once it is persisted.
            var synchronizationContext = messageSynchronizationContextProvider.GetContext(createIfNecessary: true);
            // The result is read twice: its transport way decides whether the email quote is
            // appended, and its IsSentAsynchronously flag goes into AddStatusAndDate.
            var transportWayResult = await messageTransportWaySubservice.CalculateTransportWayForReceiver(messageDto, MessageCategory);

            var messageOperatingUser = await this.messageOperatingUserProvider.Get();

            var messageBuilder = new MessageBuilder();

            // When a message type is given, the text comes from the type formatter; otherwise it
            // comes from the DTO text.
            if (messageDto.MessageTypeId != null)
            {
                // The formatter needs the parent message id together with the type and optional
                // subtype to produce the text.
                var messageText = await messageTypeTextFormatterService.GetText(messageDto.ParentMessageId!.Value, messageDto.MessageTypeId, messageDto.MessageSubTypeId);

                // Keeps the DTO text and the formatted type text side by side, so neither replaces
                // the other at this point.
                messageBuilder.Add(new MessageNullableTextWithTypeDefinition(messageDto.Text, messageText));
            }
            else
            {
                var messageText = messageDto.Text;
                
                // A null or empty note without a type is still created, but its status is set to
                // NotDelivered on the caller's DTO; that changed status is what AddStatusAndDate
                // reads below.
                if (string.IsNullOrEmpty(messageDto.Text))
                {
                    messageDto.Status = MessageStatusEnum.NotDelivered;
                }

                // Only non-empty text sent by email gets the original message quoted underneath;
                // empty text stays as it is, even for email.
                if (!string.IsNullOrEmpty(messageDto.Text) && transportWayResult.MessageTransportWay == MessageTransportWayEnum.Email)
                {
                    messageText = GetMessageTextForEmail(messageDto);
                }

                // messageText can still be null or empty here; the nullable text definition
                // accepts that.
                messageBuilder.Add(new MessageNullableTextDefinition(messageText));
            }

            messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
            messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
            messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
            messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
            // Category, accuracy and direction are fixed for processing notes and ignore any
            // values the DTO carries.
            messageBuilder.Add(new MessageCategoryDefinition(MessageCategoryEnum.ProcessingNote));
            messageBuilder.Add(new MessageAccuracyDefinition(MessageAccuracyEnum.Content));
            messageBuilder.Add(new MessageDirectionDefinition(MessageDirectionEnum.Outgoing));
            messageBuilder.Add(new MessageTransportWayDefinition(transportWayResult.MessageTransportWay));
            messageBuilder.Add(new MessageParentMessageDefinition(messageDto.ParentMessageId.Value));
            messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
            messageBuilder.Add(new MessagePriorityDefinition(messageDto.Priority));
            messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender!));
            messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
            
            // Attachments is known to be non-null; an empty list adds no attachment definitions.
            foreach (var attachment in messageDto.Attachments)
            {
                messageBuilder.Add(new MessageAttachmentDefinition(attachment));
            }

            // The creation date comes from the date provider for the DTO's mission, not from the
            // DTO.
            messageBuilder.AddStatusAndDate(messageDto.Status, await this.messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId), transportWayResult.IsSentAsynchronously, messageDto.IsStorybookMessagePrint);
            var createdMessage = messageBuilder.Create();

            // Reassigned because the template step returns the message to use from here on.
            createdMessage = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(createdMessage);

            // The senders and receivers this returns are the ones newly added; they are passed on
            // in the change event.
            var newSenderAndReceivers = await AddNewSendersAndReceiversIfAnyExist(createdMessage);

            var messageId = await this.messageRepository.AddAsync(createdMessage);
            // The event carries the new id, the message and the newly added senders and receivers,
            // and is queued in the operation context.
            this.messageOperationContext.Add(new MissionMessageChangeInfoEvent(messageId, createdMessage, ActionTypeEnum.Add, changeType: null, newSenderAndReceivers.Senders, newSenderAndReceivers.Receivers));

            synchronizationContext.AddMessageCreationInformation(createdMessage);

            // The history entry uses the status and view status of the final message, after any
            // template changes.
            await messageHistoryAddingSubservice.Add(messageId, createdMessage.Status, createdMessage.ViewStatus, messageOperatingUser);

            return createdMessage;
        }

        /// <summary>
        /// Checks run in order and the first missing value throws an ArgumentNullException naming
        /// it. Sender is not checked here.
        /// </summary>
        private static void CheckForNulls(MessageDto messageDto)
        {
            if (messageDto == null)
            {
                throw new ArgumentNullException(nameof(messageDto));
            }

            if (messageDto.Receiver == null)
            {
                throw new ArgumentNullException("Receiver");
            }

            if (messageDto.Attachments == null)
            {
                throw new ArgumentNullException("Attachments");
            }

            if (messageDto.ParentMessageId == null)
            {
                throw new ArgumentNullException("ParentMessageId");
            }

            if (messageDto.MissionId == null)
            {
                throw new ArgumentNullException("MissionId");
            }
        }

        /// <summary>
        /// Puts the note text first and the original message below it. Each
        /// AppendLine(Environment.NewLine) adds an empty line plus its own line break, which gives
        /// a visible gap. Example: text "OK" yields "OK", a gap, the localized original-message
        /// header, the From, Sent and To lines with their localized labels, another gap, the
        /// original category followed by a colon, and the original text.
        /// </summary>
        private string GetMessageTextForEmail(MessageDto messageDto)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(messageDto.Text);
            stringBuilder.AppendLine(Environment.NewLine);
            stringBuilder.AppendLine(localizationProvider.GetLocalizedValue("EmailOriginalMessage"));
            stringBuilder.AppendLine($"{localizationProvider.GetLocalizedValue("EmailFrom")}: {messageDto.OriginalMessageSender}");
            stringBuilder.AppendLine($"{localizationProvider.GetLocalizedValue("EmailSent")}: {messageDto.OriginalMessageDateCreated}");
            stringBuilder.AppendLine($"{localizationProvider.GetLocalizedValue("EmailTo")}: {messageDto.OriginalMessageReceiver}");
            stringBuilder.AppendLine(Environment.NewLine);
            stringBuilder.AppendLine($"{messageDto.OriginalMessageCategory}:");
            stringBuilder.AppendLine($"{messageDto.OriginalMessageText}");

            return stringBuilder.ToString();
        }
    }
}
