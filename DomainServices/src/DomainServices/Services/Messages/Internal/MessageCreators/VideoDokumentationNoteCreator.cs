/*
 * Builds, stores and announces a video documentation note from a MessageDto. Accuracy, direction
 * and priority come from the DTO, the receiver may be absent, and the builder also receives a map
 * position when coordinates or an address are given, plus one definition per attachment. The
 * transport way is forced to Phone. Only when a receiver is present does the transport-way
 * subservice decide whether delivery is asynchronous; otherwise that flag is false. After
 * building, the message passes through the synchronization templates, new senders and receivers
 * are registered, and the message is stored, and its id then feeds the change event and history
 * entry in that order.
 */
using Common.Attributes;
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
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal.MessageCreators
{
    /// <remarks>
    /// <b>Creation</b> of <b>VideoDokumentationNote</b> message has to be kept in <b>BaseManager</b> <i>CreateMessage</i> method
    /// <para>During creation of the message only <b>MessageCategory</b> should be fixed (it will be rewritten by DispatcherCommand).</para>
    /// </remarks>
    [MessageCreatorFor(MessageCategoryEnum.VideoDokumentationNote)]
    internal class VideoDokumentationNoteCreator : BaseMessageCreator, IMessageCreator
    {
        /// <summary>
        /// Services held for CreateMessage. The sender and receiver repositories are passed to the
        /// base class instead of being stored here.
        /// </summary>
        private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

        /// <inheritdoc />
        public MessageCategoryEnum MessageCategory { get; } = MessageCategoryEnum.VideoDokumentationNote;

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoDokumentationNoteCreator" /> class.
        /// </summary>
        /// <param name="messageReceiverRepository"><b>Message receiver</b> repository.</param>
        /// <param name="messageSenderRepository"><b>Message sender</b> repository.</param>
        /// <param name="messageTransportWaySubservice"><b>Subservice</b> to calculate transport way of <b>Message</b>.</param>
        /// <param name="messageRepository"><b>Message</b> repository.</param>
        /// <param name="messageOperationContext"><b>Operation context container</b> for newly added <b>Messages</b>.</param>
        /// <param name="messageHistoryAddingSubservice"><b>Message history</b> adding subservice.</param>
        /// <param name="messageSynchronizationContextProvider"><b>Context provider</b> for <b>message synchronization</b>.</param>
        /// <param name="messageDateTimeProvider">Provides <b>Date</b> of current <b>Message</b>.</param>
        /// <param name="messageOperatingUserProvider">Provides information about current <b>Operating user</b>.</param>
        public VideoDokumentationNoteCreator(
            IRepository<MessageReceiver> messageReceiverRepository,
            IRepository<MessageSender> messageSenderRepository,
            IMessageTransportWaySubservice messageTransportWaySubservice,
            IRepository<Message> messageRepository,
            IMessageOperationContext messageOperationContext,
            IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IMessageDateTimeProvider messageDateTimeProvider,
            IMessageOperatingUserProvider messageOperatingUserProvider)
            : base(messageReceiverRepository, messageSenderRepository)
        {
            // Here the constructor's receiver-then-sender parameter order matches what the base
            // constructor expects.
            this.messageTransportWaySubservice = messageTransportWaySubservice;
            this.messageRepository = messageRepository;
            this.messageOperationContext = messageOperationContext;
            this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageDateTimeProvider = messageDateTimeProvider;
            this.messageOperatingUserProvider = messageOperatingUserProvider;
        }

        /// <inheritdoc />
        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            // Runs before any provider call or DTO change, so a rejected DTO is left untouched.
            CheckForNulls(messageDto);

            // A single context instance serves both template application and the creation record
            // further down.
            var synchronizationContext = messageSynchronizationContextProvider.GetContext();

            // Phone is chosen regardless of the DTO's incoming transport way.
            var messageTransportWay = MessageTransportWayEnum.Phone;

            // Because the DTO is overwritten here, MessageTransportWayDefinition below, which
            // reads the DTO, also receives Phone, and so does the transport-way calculation.
            messageDto.TransportWay = messageTransportWay;

            // One lookup supplies the creator role, user and station and the user passed to the
            // history entry.
            var messageOperatingUser = await messageOperatingUserProvider.Get();

            var messageBuilder = new MessageBuilder();
            messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
            messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
            messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
            messageBuilder.Add(new MessageTextDefinition(messageDto.Text));
            messageBuilder.Add(new MessageCategoryDefinition(MessageCategory));
            // Accuracy, direction and priority are copied from the DTO as given, without defaults.
            messageBuilder.Add(new MessageAccuracyDefinition(messageDto.Accuracy));
            messageBuilder.Add(new MessageDirectionDefinition(messageDto.Direction));
            messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
            messageBuilder.Add(new MessagePriorityDefinition(messageDto.Priority));
            messageBuilder.Add(new MessageTransportWayDefinition(messageDto.TransportWay));
            messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));

            // The receiver is optional, and when it is null no receiver definition is added.
            if (messageDto.Receiver != null)
            {
                messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
            }
            messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));

            // && binds tighter than ||, so a position is added when both coordinates exist or the
            // address is non-blank. With latitude set, longitude null and a blank address, nothing
            // is added. With no coordinates but a non-blank address, a position with null
            // coordinates is added.
            if (messageDto.MapLatitude.HasValue && messageDto.MapLongitude.HasValue ||
                !String.IsNullOrWhiteSpace(messageDto.MapAddress))
            {
                // GeoLocation takes longitude first and latitude second, the reverse of the order
                // used in the condition above.
                messageBuilder.Add(new MessageMapPositionDefinition(new GeoLocation(messageDto.MapLongitude, messageDto.MapLatitude, messageDto.MapAddress)));
            }

            // CheckForNulls has ensured the list is non-null. An empty list adds no attachment
            // definitions, and otherwise one definition is added per entry in list order.
            foreach (var attachment in messageDto.Attachments)
            {
                messageBuilder.Add(new MessageAttachmentDefinition(attachment));
            }

            // The transport-way calculation is tied to the receiver, so it is requested only when
            // one is present.
            if (messageDto.Receiver != null)
            {
                var transportWayResult = await messageTransportWaySubservice.CalculateTransportWayForReceiver(messageDto, MessageCategory);
                messageBuilder.AddStatusAndDate(
                    messageDto.Status,
                    await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId),
                    transportWayResult.IsSentAsynchronously,
                    messageDto.IsStorybookMessagePrint);
            }
            else
            {
                // Without a receiver the message is treated as not sent asynchronously, while
                // status, mission time and storybook flag are handled as in the other branch.
                messageBuilder.AddStatusAndDate(
                    messageDto.Status,
                    await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId),
                    false,
                    messageDto.IsStorybookMessagePrint);
            }

            Message message = messageBuilder.Create();

            // The template step may return another instance, so every later step uses the
            // reassigned message.
            message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);

            // Must run before storage, because its Senders and Receivers lists are placed in the
            // change event.
            var newSenderAndReceivers = await AddNewSendersAndReceiversIfAnyExist(message);

            // The returned id is required by both the change event and the history entry.
            var messageId = await messageRepository.AddAsync(message);
            // Reports an Add with no change type, together with the id, the message and the newly
            // added senders and receivers.
            messageOperationContext.Add(
                new MissionMessageChangeInfoEvent(
                    messageId,
                    message,
                    ActionTypeEnum.Add,
                    changeType: null,
                    newMessageSenders: newSenderAndReceivers.Senders,
                    newMessageReceivers: newSenderAndReceivers.Receivers));

            synchronizationContext.AddMessageCreationInformation(message);

            // Status and view status are read from the final message rather than from the DTO.
            await messageHistoryAddingSubservice.Add(
                messageId,
                message.Status,
                message.ViewStatus,
                messageOperatingUser);

            return message;
        }

        /// <summary>
        /// Receiver and Sender are not required here, but non-blank Text is. The first failing
        /// check wins: with null Attachments and blank Text, the exception names Attachments. Null,
        /// empty or whitespace-only Text all throw ArgumentNullException.
        /// </summary>
        private static void CheckForNulls(MessageDto messageDto)
        {
            if (messageDto == null)
            {
                throw new ArgumentNullException(nameof(messageDto));
            }

            if (messageDto.Attachments == null)
            {
                throw new ArgumentNullException(nameof(messageDto.Attachments));
            }

            if (!messageDto.MissionId.HasValue)
            {
                throw new ArgumentNullException(nameof(messageDto.MissionId));
            }

            if (String.IsNullOrWhiteSpace(messageDto.Text))
            {
                throw new ArgumentNullException(nameof(messageDto.Text));
            }
        }
    }
}
