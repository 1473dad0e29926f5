/*
 * Creates a system message that reports a simulation timer status for a mission. Apart from text,
 * group key, sender and mission, every field is fixed: priority NotSet, direction Incoming,
 * transport way System, view status None and status Sent, sent synchronously and not as a
 * storybook print. No receiver and no attachments are set, and no transport way is calculated.
 * After building, it follows the same steps as the other creators: apply synchronization
 * templates, register new senders and receivers, persist, queue a change event, record creation
 * information and add a history entry.
 */
using System;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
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
    internal class SimulationTimerStatusMessageCreator: BaseMessageCreator, IMessageCreator
    {
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

        /// <summary>
        /// The message is built with this same category.
        /// </summary>
        public MessageCategoryEnum MessageCategory => MessageCategoryEnum.SimulationTimerStatus;

        public SimulationTimerStatusMessageCreator(IRepository<MessageSender> messageSenderRepository,
            IRepository<MessageReceiver> messageReceiverRepository,
            IRepository<Message> messageRepository,
            IMessageOperationContext messageOperationContext,
            IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IMessageDateTimeProvider messageDateTimeProvider,
            IMessageOperatingUserProvider messageOperatingUserProvider)
            : base(messageReceiverRepository, messageSenderRepository)
        {
            this.messageRepository = messageRepository;
            this.messageOperationContext = messageOperationContext;
            this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageDateTimeProvider = messageDateTimeProvider;
            this.messageOperatingUserProvider = messageOperatingUserProvider;
        }

        public async Task<Message> CreateMessage(MessageDto messageDto)
        {
            // Requires only the DTO, its sender and its mission id; receiver and attachments are
            // never read here.
            CheckForNulls(messageDto);

            var synchronizationContext = messageSynchronizationContextProvider.GetContext(createIfNecessary: true);

            var messageOperatingUser = await this.messageOperatingUserProvider.Get();
            // The calculated time for the mission is the message date; the DTO carries no date for
            // this creator.
            var date = await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);

            var messageBuilder = new MessageBuilder();
            messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
            messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
            messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
            messageBuilder.Add(new MessageTextDefinition(messageDto.Text));
            messageBuilder.Add(new MessageCategoryDefinition(MessageCategoryEnum.SimulationTimerStatus));
            messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
            // Priority, direction, transport way and view status are constants and do not depend
            // on the DTO.
            messageBuilder.Add(new MessagePriorityDefinition(MessagePriorityEnum.NotSet));
            messageBuilder.Add(new MessageDirectionDefinition(MessageDirectionEnum.Incoming));
            messageBuilder.Add(new MessageTransportWayDefinition(MessageTransportWayEnum.System));
            // The null-forgiving operator is backed by CheckForNulls, which throws when Sender is
            // null.
            messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender!));
            messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
            messageBuilder.Add(new MessageViewStatusDefinition(MessageViewStatusEnum.None));
            // The status is always Sent with the calculated date, and the message is treated as
            // neither asynchronous nor a storybook print.
            messageBuilder.AddStatusAndDate(MessageStatusEnum.Sent, date, isMessageSentAsynchronously: false, isStorybookMessagePrint: false);

            var message = messageBuilder.Create();

            // Reassigned because the template step returns the message that is persisted and
            // returned.
            message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);

            var newSenderAndReceivers = await AddNewSendersAndReceiversIfAnyExist(message);

            // The returned id is needed by the change event and the history entry, so this has to
            // run before them.
            var messageId = await this.messageRepository.AddAsync(message);
            this.messageOperationContext.Add(new MissionMessageChangeInfoEvent(messageId, message, ActionTypeEnum.Add, changeType: null, newSenderAndReceivers.Senders, newSenderAndReceivers.Receivers));

            synchronizationContext.AddMessageCreationInformation(message);

            // History records the status and view status of the final message, after templates
            // have been applied.
            await messageHistoryAddingSubservice.Add(messageId, message.Status, message.ViewStatus, messageOperatingUser);

            return message;
        }

        /// <summary>
        /// Checks run in order, and the first missing value throws an ArgumentNullException naming
        /// it.
        /// </summary>
        private static void CheckForNulls(MessageDto messageDto)
        {
            if (messageDto == null)
            {
                throw new ArgumentNullException(nameof(messageDto));
            }

            if (messageDto.Sender == null)
            {
                throw new ArgumentNullException("Sender");
            }

            if (messageDto.MissionId == null)
            {
                throw new ArgumentNullException("MissionId");
            }
        }
    }
}
