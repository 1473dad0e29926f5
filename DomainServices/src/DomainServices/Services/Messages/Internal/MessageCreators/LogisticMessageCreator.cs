/*
 * Builds, stores and records a logistic-category message from a MessageDto. It differs from the
 * information-note flow in three ways: MissionId and non-blank text are required, the mission
 * definition is always added, and a transport way definition is added twice. The first transport
 * way comes from the DTO. The second is added after status and date: it is the calculated way when
 * a receiver is given, and System otherwise. After building, the message passes through the
 * synchronization context's templates, new senders and receivers are registered, and the message
 * is saved. A change event, creation information and a history entry then follow in that order.
 */
using System;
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

namespace DomainServices.Services.Messages.Internal.MessageCreators;

internal class LogisticMessageCreator : BaseMessageCreator, IMessageCreator
{
    private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly IMessageDateTimeProvider messageDateTimeProvider;
    private readonly IMessageOperatingUserProvider messageOperatingUserProvider;


    /// <summary>
    /// Matches the MessageCategoryEnum.Logistic value that is passed directly to the transport-way
    /// calculation below.
    /// </summary>
    public MessageCategoryEnum MessageCategory => MessageCategoryEnum.Logistic;


    public LogisticMessageCreator(
        IRepository<MessageReceiver> messageReceiverRepository,
        IRepository<MessageSender> messageSenderRepository,
        IMessageTransportWaySubservice messageTransportWaySubservice,
        IRepository<Message> messageRepository,
        IMessageOperationContext messageOperationContext,
        IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IMessageDateTimeProvider messageDateTimeProvider,
        IMessageOperatingUserProvider messageOperatingUserProvider
    ) : base(messageReceiverRepository, messageSenderRepository)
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
        // Runs first so the unconditional MessageMissionIdDefinition and the non-nullable
        // MessageTextDefinition below always receive a mission id and non-blank text.
        CheckForNulls(messageDto);

        // One context instance serves both the template step before saving and the
        // creation-information step after it.
        MessageSynchronizationContext synchronizationContext = messageSynchronizationContextProvider.GetContext(true);

        MessageOperatingUserContract messageOperatingUser = await messageOperatingUserProvider.Get();

        MessageBuilder messageBuilder = new MessageBuilder();

        messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
        messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
        messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
        messageBuilder.Add(new MessageTextDefinition(messageDto.Text));
        messageBuilder.Add(new MessageCategoryDefinition(MessageCategory));
        messageBuilder.Add(new MessageAccuracyDefinition(messageDto.Accuracy));
        messageBuilder.Add(new MessageDirectionDefinition(messageDto.Direction));
        messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
        messageBuilder.Add(new MessagePriorityDefinition(messageDto.Priority));
        // The DTO's transport way is added here, and a second transport way definition is added in
        // the receiver branch further down.
        messageBuilder.Add(new MessageTransportWayDefinition(messageDto.TransportWay));
        messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));

        // The receiver definition is added only when a receiver exists, while the sender
        // definition is always added.
        if (messageDto.Receiver != null)
        {
            messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
        }
        messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));


        // The receiver test is repeated so that the transport-way calculation, and its
        // asynchronous flag, only happen for messages with a receiver.
        if (messageDto.Receiver != null)
        {
            MessageTransportWayResultDto transportWayResult =
                await messageTransportWaySubservice.CalculateTransportWayForReceiver(
                    messageDto, MessageCategoryEnum.Logistic);
            messageBuilder.AddStatusAndDate(
                messageDto.Status, await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId),
                isMessageSentAsynchronously: transportWayResult.IsSentAsynchronously, messageDto.IsStorybookMessagePrint);
            messageBuilder.Add(new MessageTransportWayDefinition(transportWayResult.MessageTransportWay));
        }
        else
        {
            // Without a receiver, the status is never treated as sent asynchronously, and System
            // is added as the transport way.
            messageBuilder.AddStatusAndDate(
                messageDto.Status, await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId),
                isMessageSentAsynchronously: false, messageDto.IsStorybookMessagePrint);
            messageBuilder.Add(new MessageTransportWayDefinition(MessageTransportWayEnum.System));
        }


        Message newMessage = messageBuilder.Create();

        // Reassigned because the templates may return a different message instance, which all
        // following steps use.
        newMessage = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(newMessage);

        (List<string>, List<string>) newSenderAndReceivers = await AddNewSendersAndReceiversIfAnyExist(newMessage);
        // Saved after the new senders and receivers are registered, and the returned id ties
        // together the change event and the history entry.
        Guid messageId = await messageRepository.AddAsync(newMessage);

        // Item1 and Item2 carry the new senders and the new receivers, in that order, from
        // AddNewSendersAndReceiversIfAnyExist.
        messageOperationContext.Add(new MissionMessageChangeInfoEvent(
            messageId,
            newMessage,
            ActionTypeEnum.Add,
            null, // or change type
            newSenderAndReceivers.Item1,
            newSenderAndReceivers.Item2
        ));

        synchronizationContext.AddMessageCreationInformation(newMessage);

        // Status and ViewStatus are read from the final message, not from the DTO.
        await messageHistoryAddingSubservice.Add(messageId, newMessage.Status, newMessage.ViewStatus, messageOperatingUser);

        return newMessage;
    }


    /// <summary>
    /// Throws ArgumentNullException for a null DTO, null Attachments or a missing MissionId. It
    /// also throws ArgumentNullException, not ArgumentException, when Text is empty or only
    /// whitespace, for example "   ".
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
        if (string.IsNullOrWhiteSpace(messageDto.Text))
        {
            throw new ArgumentNullException(nameof(messageDto.Text));
        }
    }
}
