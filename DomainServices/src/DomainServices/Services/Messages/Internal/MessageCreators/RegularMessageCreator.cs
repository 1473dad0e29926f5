/*
 * Builds and stores a regular message whose fields mostly come from the DTO: text, accuracy,
 * direction, priority, creator, external id, map position, receiver, sender and attachments. It
 * also takes an optional reminder, parent and subtype. One date is calculated from the mission at
 * the start. It fills in when the DTO has no creation date or no external modification date. After
 * the builder creates the message, the flow matches the other creators: synchronization templates,
 * registration of new senders and receivers, persisting, a change event, synchronization
 * bookkeeping and a history entry that uses the new id.
 */
using System;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Entitites.Messages;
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
    internal class RegularMessageCreator : BaseMessageCreator, IMessageCreator
    {
        private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

        /// <summary>
        /// Category passed to the transport way calculation; the message itself is also built with
        /// the Message category.
        /// </summary>
        public MessageCategoryEnum MessageCategory => MessageCategoryEnum.Message;

        public RegularMessageCreator(IRepository<MessageSender> messageSenderRepository,
            IRepository<MessageReceiver> messageReceiverRepository,
            IMessageTransportWaySubservice messageTransportWaySubservice,
            IRepository<Message> messageRepository,
            IMessageOperationContext messageOperationContext,
            IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IMessageDateTimeProvider messageDateTimeProvider,
            IMessageOperatingUserProvider messageOperatingUserProvider)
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

        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            // Guarantees MessageTypeId, MissionId and Priority are set, so the .Value reads below
            // cannot fail. Sender may still be null when the status is Open.
            CheckForNulls(messageDto);

            var synchronizationContext = messageSynchronizationContextProvider.GetContext(createIfNecessary: true);

            // Built from the DTO's longitude, latitude and address exactly as given, without any
            // check.
            var mapPosition = new GeoLocation(messageDto.MapLongitude, messageDto.MapLatitude, messageDto.MapAddress);
            // Only MessageTransportWay and IsSentAsynchronously are read from the result, both
            // when the message is built.
            var transportWayResult = await messageTransportWaySubservice.CalculateTransportWayForReceiver(messageDto, MessageCategory);

            var messageOperatingUser = await this.messageOperatingUserProvider.Get();

            // Fallback date for both the creation date and the external modification date.
            var date = await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);

            var messageBuilder = new MessageBuilder();
            messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
            messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
            messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
            // Unlike the processing note, this uses the non-nullable text definition.
            messageBuilder.Add(new MessageTextDefinition(messageDto.Text));
            messageBuilder.Add(new MessageCategoryDefinition(MessageCategoryEnum.Message));
            messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
            messageBuilder.Add(new MessageAccuracyDefinition(messageDto.Accuracy));
            messageBuilder.Add(new MessageDirectionDefinition(messageDto.Direction));
            messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
            messageBuilder.Add(new MessagePriorityDefinition(messageDto.Priority));
            messageBuilder.Add(new MessageTransportWayDefinition(transportWayResult.MessageTransportWay));
            messageBuilder.Add(new MessageMapPositionDefinition(mapPosition));
            messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
            messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));
            messageBuilder.Add(new MessageCreatedByDefinition(messageDto.CreatedBy));
            // Example: when ExternalDateModified is null the calculated date is used; when it is
            // set, the DTO value wins.
            messageBuilder.Add(new MessageExternalDateModifiedDefinition((!messageDto.ExternalDateModified.HasValue) ? date : messageDto.ExternalDateModified.Value));
            messageBuilder.Add(new MessageExternalIdDefinition(messageDto.ExternalId));
            // The DTO's DateCreated wins when present; otherwise the calculated date is used. The
            // DTO status is passed on unchanged.
            messageBuilder.AddStatusAndDate(messageDto.Status, messageDto.DateCreated ?? date, transportWayResult.IsSentAsynchronously, messageDto.IsStorybookMessagePrint);

            // A reminder is added only when the DTO carries a reminder date.
            if (messageDto.DateReminder.HasValue)
            {
                messageBuilder.Add(new MessageReminderDefinition(messageDto.DateReminder.Value));
            }

            // The subtype is optional; the type id is required by CheckForNulls, so both branches
            // can read MessageTypeId.Value.
            if (messageDto.MessageSubTypeId.HasValue)
            {
                messageBuilder.Add(new MessageTypeAndSubtypeDefinition(messageDto.MessageTypeId.Value, messageDto.MessageSubTypeId.Value));
            }
            else
            {
                messageBuilder.Add(new MessageTypeAndSubtypeDefinition(messageDto.MessageTypeId.Value));
            }

            // Unlike processing notes, a regular message may have no parent.
            if (messageDto.ParentMessageId != null)
            {
                messageBuilder.Add(new MessageParentMessageDefinition(messageDto.ParentMessageId.Value));
            }

            // Attachments is checked non-null; an empty list adds nothing.
            foreach (var attachment in messageDto.Attachments)
            {
                messageBuilder.Add(new MessageAttachmentDefinition(attachment));
            }

            var newlyCreatedMessage = messageBuilder.Create();

            // Reassigned because the template step returns the message that is persisted and
            // returned.
            newlyCreatedMessage = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(newlyCreatedMessage);

            var newSenderAndReceivers = await AddNewSendersAndReceiversIfAnyExist(newlyCreatedMessage);

            // The id returned here feeds both the change event and the history entry, so
            // persisting has to come first.
            var messageId = await this.messageRepository.AddAsync(newlyCreatedMessage);
            this.messageOperationContext.Add(new MissionMessageChangeInfoEvent(messageId, newlyCreatedMessage, ActionTypeEnum.Add, changeType: null, newSenderAndReceivers.Senders, newSenderAndReceivers.Receivers));

            synchronizationContext.AddMessageCreationInformation(newlyCreatedMessage);

            // History records the final message's status and view status along with the operating
            // user.
            await messageHistoryAddingSubservice.Add(messageId, newlyCreatedMessage.Status, newlyCreatedMessage.ViewStatus, messageOperatingUser);

            return newlyCreatedMessage;
        }

        /// <summary>
        /// Example of the sender rule: a DTO with no sender and status Open passes, while the same
        /// DTO with any other status throws. The first failing check throws, naming the missing
        /// value.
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

            if (messageDto.Sender == null && messageDto.Status != MessageStatusEnum.Open)
            {
                throw new ArgumentNullException("Sender");
            }

            if (messageDto.Attachments == null)
            {
                throw new ArgumentNullException("Attachments");
            }

            if (messageDto.MessageTypeId == null)
            {
                throw new ArgumentNullException("MessageTypeId");
            }

            if (messageDto.MissionId == null)
            {
                throw new ArgumentNullException("MissionId");
            }

            if (messageDto.Priority == null)
            {
                throw new ArgumentNullException("Priority");
            }
        }
    }
}
