/*
 * Builds, stores and records a logistic-requirement message from a MessageDto, following the same
 * sequence as the logistic creator. The only difference is that validation does not require an
 * Attachments list. A non-blank text and a MissionId are mandatory, and the mission definition is
 * always added. The DTO's transport way is added first, followed after status and date by either
 * the receiver-based calculated way or System. The built message then passes through the
 * synchronization context's templates, new senders and receivers are registered, and the message
 * is saved. A change event, creation information and a history entry follow, in that order.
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

internal class LogisticRequirementMessageCreator : BaseMessageCreator, IMessageCreator
{
    private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly IMessageDateTimeProvider messageDateTimeProvider;
    private readonly IMessageOperatingUserProvider messageOperatingUserProvider;


    /// <summary>
    /// This value is also the category handed to the transport-way calculation below, which names
    /// MessageCategoryEnum.LogisticRequirement directly.
    /// </summary>
    public MessageCategoryEnum MessageCategory => MessageCategoryEnum.LogisticRequirement;


    public LogisticRequirementMessageCreator(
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
        // Must run before building, because the mission id definition and the non-nullable text
        // definition are added without further checks.
        CheckForNulls(messageDto);

        // Fetched before building, because the same instance is needed for templates before saving
        // and for creation information after saving.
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
        // This is the DTO's own transport way. One of the two branches below adds another
        // transport way definition after status and date.
        messageBuilder.Add(new MessageTransportWayDefinition(messageDto.TransportWay));
        messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));

        // The receiver definition is conditional, while the sender definition on the next lines is
        // added either way.
        if (messageDto.Receiver != null)
        {
            messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
        }
        messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));

        // Only messages with a receiver call the transport-way calculation. Its
        // IsSentAsynchronously result feeds the status and date step, and its MessageTransportWay
        // is added afterwards.
        if (messageDto.Receiver != null)
        {
            MessageTransportWayResultDto transportWayResult =
                await messageTransportWaySubservice.CalculateTransportWayForReceiver(
                    messageDto, MessageCategoryEnum.LogisticRequirement);

            messageBuilder.AddStatusAndDate(
                messageDto.Status, await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId),
                isMessageSentAsynchronously: transportWayResult.IsSentAsynchronously, messageDto.IsStorybookMessagePrint);
            messageBuilder.Add(new MessageTransportWayDefinition(transportWayResult.MessageTransportWay));
        }
        else
        {
            // With no receiver, the asynchronous flag is fixed to false and the transport way
            // added is System.
            messageBuilder.AddStatusAndDate(
                messageDto.Status, await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId),
                isMessageSentAsynchronously: false, messageDto.IsStorybookMessagePrint);
            messageBuilder.Add(new MessageTransportWayDefinition(MessageTransportWayEnum.System));
        }


        Message newMessage = messageBuilder.Create();

        // The template step may hand back a different instance, so the reassigned message is what
        // gets saved, reported and returned.
        newMessage = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(newMessage);

        (List<string>, List<string>) newSenderAndReceivers = await AddNewSendersAndReceiversIfAnyExist(newMessage);
        // Saving follows the sender and receiver registration, so the event below can list the
        // newly added names.
        Guid messageId = await messageRepository.AddAsync(newMessage);

        messageOperationContext.Add(new MissionMessageChangeInfoEvent(
            messageId,
            newMessage,
            ActionTypeEnum.Add,
            null, // or change type
            newSenderAndReceivers.Item1,
            newSenderAndReceivers.Item2
        ));

        synchronizationContext.AddMessageCreationInformation(newMessage);

        // History reflects the final Status and ViewStatus of the built and templated message.
        await messageHistoryAddingSubservice.Add(messageId, newMessage.Status, newMessage.ViewStatus, messageOperatingUser);

        return newMessage;
    }


    /// <summary>
    /// Throws ArgumentNullException for a null DTO, a missing MissionId, or Text that is null,
    /// empty or only whitespace. Attachments is not checked here.
    /// </summary>
    private static void CheckForNulls(MessageDto messageDto)
    {
        if (messageDto == null)
        {
            throw new ArgumentNullException(nameof(messageDto));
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
