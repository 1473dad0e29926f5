/*
 * Builds, stores and announces a victims-report message from a MessageDto. CreateMessage validates
 * the DTO and forces the phone transport way. It then asks the transport-way subservice whether
 * delivery to the receiver is asynchronous, and fills a MessageBuilder with the operating user's
 * identity, the DTO's text, group key, sender and receiver, and fixed accuracy, direction and
 * priority. The built message passes through the synchronization context's creation templates, and
 * new senders and receivers are registered through the base class before the message is stored.
 * The stored id then drives a change event, a synchronization creation record and a history entry,
 * so those steps must stay after AddAsync.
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
    /// <b>Creation</b> of <b>VictimsReport</b> message has to be kept in <b>BaseManager</b> <i>CreateMessage</i> method
    /// <para>During creation of the message only <b>MessageCategory</b> should be fixed (it will be rewritten by DispatcherCommand).</para>
    /// </remarks>
    [MessageCreatorFor(MessageCategoryEnum.VictimsReport)]
    internal class VictimsReportCreator : BaseMessageCreator, IMessageCreator
    {
        /// <summary>
        /// Collaborators injected through the constructor and kept for CreateMessage. The sender
        /// and receiver repositories are not stored here but handed to the base class.
        /// </summary>
        private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

        /// <inheritdoc />
        public MessageCategoryEnum MessageCategory { get; } = MessageCategoryEnum.VictimsReport;

        /// <summary>
        /// Initializes a new instance of the <see cref="VictimsReportCreator" /> class.
        /// </summary>
        /// <param name="messageSenderRepository"><b>Message sender</b> repository.</param>
        /// <param name="messageReceiverRepository"><b>Message receiver</b> repository.</param>
        /// <param name="messageTransportWaySubservice"><b>Subservice</b> to calculate transport way of <b>Message</b>.</param>
        /// <param name="messageRepository"><b>Message</b> repository.</param>
        /// <param name="messageOperationContext"><b>Operation context container</b> for newly added <b>Messages</b>.</param>
        /// <param name="messageHistoryAddingSubservice"><b>Message history</b> adding subservice.</param>
        /// <param name="messageSynchronizationContextProvider"><b>Context provider</b> for <b>message synchronization</b>.</param>
        /// <param name="messageDateTimeProvider">Provides <b>Date</b> of current <b>Message</b>.</param>
        /// <param name="messageOperatingUserProvider">Provides information about current <b>Operating user</b>.</param>
        public VictimsReportCreator(
            IRepository<MessageSender> messageSenderRepository,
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
            // The base constructor takes the receiver repository first and the sender repository
            // second, which is the reverse of this constructor's parameter order, so the two
            // arguments must not be swapped.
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
            // Validation runs before any provider call or DTO change, so an invalid DTO throws
            // without touching TransportWay or storage.
            CheckForNulls(messageDto);

            // This one context instance is used twice below, once to apply creation templates and
            // once to record the created message, so both steps share the same synchronization
            // state.
            var synchronizationContext = messageSynchronizationContextProvider.GetContext();

            // The transport way is fixed to Phone whatever the DTO carried. The same variable
            // feeds both the DTO and the builder, so the calculated way and the stored way agree.
            var messageTransportWay = MessageTransportWayEnum.Phone;

            // The DTO is overwritten before the calculation so CalculateTransportWayForReceiver
            // sees Phone. The caller's DTO keeps this value after the call.
            messageDto.TransportWay = messageTransportWay;
            // Only IsSentAsynchronously is read from this result, as an input to AddStatusAndDate.
            var transportWayResult = await messageTransportWaySubservice.CalculateTransportWayForReceiver(messageDto, MessageCategory);

            // Fetched once and reused for the three creator definitions and for the history entry,
            // so all of them record the same user.
            var messageOperatingUser = await messageOperatingUserProvider.Get();

            var messageBuilder = new MessageBuilder();
            messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
            messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
            messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
            messageBuilder.Add(new MessageTextDefinition(messageDto.Text));
            messageBuilder.Add(new MessageCategoryDefinition(MessageCategory));
            messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
            // Accuracy, direction and priority are constants for this category, and any values the
            // DTO holds for them are ignored.
            messageBuilder.Add(new MessageAccuracyDefinition(MessageAccuracyEnum.Content));
            messageBuilder.Add(new MessageDirectionDefinition(MessageDirectionEnum.Outgoing));
            // Receives the whole DTO, whose MissionId CheckForNulls has already required to be
            // present.
            messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
            messageBuilder.Add(new MessagePriorityDefinition(MessagePriorityEnum.Normal));
            messageBuilder.Add(new MessageTransportWayDefinition(messageTransportWay));
            messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
            messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));
            // Status and date are set together from the DTO status, a UTC time calculated for the
            // DTO's mission, the asynchronous-delivery flag and the storybook-print flag.
            messageBuilder.AddStatusAndDate(
                messageDto.Status,
                await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId),
                transportWayResult.IsSentAsynchronously,
                messageDto.IsStorybookMessagePrint);
            Message message = messageBuilder.Create();

            // The template step may return a different instance, so the result is reassigned and
            // every later step, storage included, works on the templated message.
            message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);

            // Runs before the message is stored. The senders and receivers it reports as new are
            // carried by the change event below.
            var newSenderAndReceivers = await AddNewSendersAndReceiversIfAnyExist(message);

            // AddAsync yields the id that both the change event and the history entry need.
            var messageId = await messageRepository.AddAsync(message);
            // Records an Add change with no change type, carrying the id, the message and the
            // newly created senders and receivers.
            messageOperationContext.Add(
                new MissionMessageChangeInfoEvent(
                    messageId,
                    message,
                    ActionTypeEnum.Add,
                    changeType: null,
                    newMessageSenders: newSenderAndReceivers.Senders,
                    newMessageReceivers: newSenderAndReceivers.Receivers));

            synchronizationContext.AddMessageCreationInformation(message);

            // The history entry takes status and view status from the built and templated message,
            // not from the DTO.
            await messageHistoryAddingSubservice.Add(
                messageId,
                message.Status,
                message.ViewStatus,
                messageOperatingUser);

            return message;
        }

        /// <summary>
        /// The checks run in this order and the first failure wins: if both Receiver and Sender are
        /// null, the exception names Receiver. nameof on a member access yields only the member
        /// name, for example "MissionId".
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

            // A missing MissionId is reported with the same ArgumentNullException type as the
            // reference checks.
            if (!messageDto.MissionId.HasValue)
            {
                throw new ArgumentNullException(nameof(messageDto.MissionId));
            }
        }
    }
}
