/*
 * Builds, stores and announces a completed system note from a MessageDto. CreateMessage checks the
 * DTO, fetches the operating user and a mission-calculated UTC date, and assembles the message
 * with Exact accuracy, Low priority and System transport. Unlike the sibling creators, it does not
 * consult a transport-way subservice and always passes false as the asynchronous flag. After
 * synchronization templates, the base class collects new senders and receivers, the repository
 * stores the message, and its id feeds the change event and the history entry.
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
    /// Создание системных сообщений.
    /// </summary>
    internal class SystemNoteCreator : BaseMessageCreator, IMessageCreator
    {
        /// <summary>
        /// Stores the built message and returns the id that the change event and history entry
        /// depend on.
        /// </summary>
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

        /// <summary>
        /// Written into the message as its category by the builder.
        /// </summary>
        public MessageCategoryEnum MessageCategory => MessageCategoryEnum.SystemNote;

        /// <summary>
        /// The sender and receiver repositories go only to the base constructor, receiver
        /// repository first, and are not kept as fields here.
        /// </summary>
        public SystemNoteCreator(IRepository<MessageSender> messageSenderRepository,
                                 IRepository<MessageReceiver> messageReceiverRepository,
                                 IRepository<Message> messageRepository,
                                 IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
                                 IMessageOperationContext messageOperationContext,
                                 IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
                                 IMessageDateTimeProvider messageDateTimeProvider,
                                 IMessageOperatingUserProvider messageOperatingUserProvider) : base(messageReceiverRepository, messageSenderRepository)
        {
            this.messageRepository = messageRepository;
            this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
            this.messageOperationContext = messageOperationContext;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageDateTimeProvider = messageDateTimeProvider;
            this.messageOperatingUserProvider = messageOperatingUserProvider;
        }

        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            // Runs first so a null DTO or Sender, or a null or empty MissionId, throws before any
            // provider or repository is called.
            CheckForNulls(messageDto);

            // Kept in a local so templates and creation information go to the same context
            // instance.
            var synchronizationContext = messageSynchronizationContextProvider.GetContext(true);
            var messageOperatingUser = await messageOperatingUserProvider.Get();
            // Calculated once up front, after the check guarantees a usable MissionId, and reused
            // for the status date below.
            var date = await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);

            // A Completed status is defined twice: once stamped with the machine's DateTime.UtcNow
            // and once through AddStatusAndDate with the mission-calculated date, not sent
            // asynchronously.
            var message = new MessageBuilder()
                .Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId))
                .Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId))
                .Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId))
                .Add(new MessageTextDefinition(messageDto.Text))
                .Add(new MessageCategoryDefinition(MessageCategory))
                .Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey))
                .Add(new MessageAccuracyDefinition(MessageAccuracyEnum.Exact))
                .Add(new MessageDirectionDefinition(MessageDirectionEnum.Outgoing))
                .Add(new MessageMissionIdDefinition(messageDto))
                .Add(new MessagePriorityDefinition(MessagePriorityEnum.Low))
                .Add(new MessageTransportWayDefinition(MessageTransportWayEnum.System))
                .Add(new MessageStatusDefinition(MessageStatusEnum.Completed, date: DateTime.UtcNow))
                .AddIfNotNull(new MessageReceiverDefinition(messageDto.Receiver))
                .Add(new MessageSenderDefinition(messageDto.Sender))
                .AddStatusAndDate(MessageStatusEnum.Completed,
                                  date,
                                  isMessageSentAsynchronously: false,
                                  messageDto.IsStorybookMessagePrint)
                .Create();
            // The templates may return a different instance; the reassigned message is what gets
            // stored and returned.
            message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);

            // Has to precede AddAsync because the new senders and receivers it finds are carried
            // in the change event.
            var (newSenders, newReceivers) = await AddNewSendersAndReceiversIfAnyExist(message);
            // The returned id, not a property of the message, is what the event and history use.
            var messageId = await messageRepository.AddAsync(message);

            // Queued as an Add action with no change type for whoever processes the operation
            // context.
            messageOperationContext.Add(new MissionMessageChangeInfoEvent(messageId,
                                                                          message,
                                                                          ActionTypeEnum.Add,
                                                                          changeType: null,
                                                                          newMessageSenders: newSenders,
                                                                          newMessageReceivers: newReceivers));

            // Happens only after the message has been added to the repository.
            synchronizationContext.AddMessageCreationInformation(message);

            // Records the final status and view status of the message, attributed to the operating
            // user fetched earlier.
            await messageHistoryAddingSubservice.Add(messageId, message.Status, message.ViewStatus, messageOperatingUser);

            return message;
        }

        /// <summary>
        /// Receiver and Attachments are not checked here, and the receiver definition is added
        /// through AddIfNotNull rather than Add.
        /// </summary>
        private static void CheckForNulls(MessageDto messageDto)
        {
            if (messageDto == null)
            {
                throw new ArgumentNullException(nameof(messageDto));
            }

            if (messageDto.Sender == null)
            {
                throw new ArgumentNullException(nameof(messageDto.Sender));
            }

            // An empty Guid is rejected as well as null, so a MissionId of Guid.Empty throws
            // ArgumentNullException with the MissionId name.
            if (messageDto.MissionId == null || messageDto.MissionId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(messageDto.MissionId));
            }
        }
    }
}
