/*
 * Builds, stores and announces a structure-change message from a MessageDto. CreateMessage checks
 * the DTO, forces the System transport way, asks the transport-way subservice whether sending is
 * asynchronous and fetches the operating user. It then assembles the entity through MessageBuilder
 * with fixed accuracy, direction and priority. The message passes through the synchronization
 * context's templates before the base class collects new senders and receivers and the repository
 * stores it. The stored id then feeds the change event and the history record, with the
 * synchronization context told of the creation in between.
 */
using DomainModel.ChangeEvents;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageCreators;
using DomainServices.Interfaces.Synchronization.Messages;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;
using DomainServices.Services.Messages.Internal.MessageBuilding;
using DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;
using DomainServices.Services.Messages.Synchronization;

namespace DomainServices.Services.Messages.Internal.MessageCreators
{
    /// <summary>
    /// Создание сообщений об изменении структуры.
    /// </summary>
    internal class StructureChangeCreator : BaseMessageCreator, IMessageCreator
    {
        /// <summary>
        /// Used only to learn, for this category and receiver, whether the message is sent
        /// asynchronously; only IsSentAsynchronously of its result is read.
        /// </summary>
        private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

        /// <summary>
        /// Written into the message and also passed to the transport-way calculation, so both see
        /// the same category.
        /// </summary>
        public MessageCategoryEnum MessageCategory => MessageCategoryEnum.StructureChange;

        /// <summary>
        /// The sender and receiver repositories are not kept here; they go straight to the base
        /// constructor, which takes the receiver repository first.
        /// </summary>
        public StructureChangeCreator(IRepository<MessageSender> messageSenderRepository,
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

        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            // Runs first, so a null DTO, Receiver, Sender, Attachments or MissionId throws
            // ArgumentNullException before any context, repository or user lookup is touched.
            CheckForNulls(messageDto);

            // Fetched once and kept, so template application and creation information both use the
            // same context instance.
            var synchronizationContext = messageSynchronizationContextProvider.GetContext(true);
            // Set on the caller's DTO before it is handed to the transport-way calculation; the
            // caller's object keeps System afterwards.
            messageDto.TransportWay = MessageTransportWayEnum.System;

            var transportWayResult = await messageTransportWaySubservice.CalculateTransportWayForReceiver(messageDto, MessageCategory);
            // Supplies the creator role, user and department station for the builder and is reused
            // for the history entry.
            var messageOperatingUser = await messageOperatingUserProvider.Get();

            // Fixed values here are Content accuracy, Outgoing direction, Normal priority and
            // System transport way; the status is Sent, dated by the mission-calculated UTC time
            // and combined with the asynchronous flag and the storybook print flag.
            var message = new MessageBuilder()
                .Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId))
                .Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId))
                .Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId))
                .Add(new MessageTextDefinition(messageDto.Text))
                .Add(new MessageCategoryDefinition(MessageCategory))
                .Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey))
                .Add(new MessageAccuracyDefinition(MessageAccuracyEnum.Content))
                .Add(new MessageDirectionDefinition(MessageDirectionEnum.Outgoing))
                .Add(new MessageMissionIdDefinition(messageDto))
                .Add(new MessagePriorityDefinition(MessagePriorityEnum.Normal))
                .Add(new MessageTransportWayDefinition(MessageTransportWayEnum.System))
                .Add(new MessageReceiverDefinition(messageDto.Receiver))
                .Add(new MessageSenderDefinition(messageDto.Sender))
                .AddStatusAndDate(MessageStatusEnum.Sent,
                                  await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId),
                                  transportWayResult.IsSentAsynchronously,
                                  messageDto.IsStorybookMessagePrint)
                .Create();
            // The templates may hand back a different instance, so the reassigned message is the
            // one stored, announced and returned.
            message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);

            // Must run before AddAsync because the new senders and receivers it returns are
            // carried in the change event.
            var (newSenders, newReceivers) = await AddNewSendersAndReceiversIfAnyExist(message);
            // The id returned by the repository is the key used by both the change event and the
            // history entry.
            var messageId = await messageRepository.AddAsync(message);

            // Queued in the operation context as an Add action with no change type.
            messageOperationContext.Add(new MissionMessageChangeInfoEvent(messageId,
                                                                          message,
                                                                          ActionTypeEnum.Add,
                                                                          changeType: null,
                                                                          newMessageSenders: newSenders,
                                                                          newMessageReceivers: newReceivers));

            // Called only after the message has been added to the repository.
            synchronizationContext.AddMessageCreationInformation(message);

            // Records the status and view status the message ended up with after building and
            // templates, attributed to the operating user fetched earlier.
            await messageHistoryAddingSubservice.Add(messageId, message.Status, message.ViewStatus, messageOperatingUser);

            return message;
        }

        /// <summary>
        /// Attachments must be non-null although CreateMessage does not read them, and an empty
        /// MissionId Guid passes this check, unlike in the system-note creator.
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
