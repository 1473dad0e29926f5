/*
 * Turns a MessageDto into a stored general note whose accuracy, direction, priority, type,
 * subtype, map position, attachments and external fields all come from the DTO. When a receiver is
 * given, a transport-way calculation decides both the transport way and whether sending counts as
 * asynchronous; otherwise the DTO's transport way is used and sending is synchronous. Dates the
 * DTO leaves out fall back to a date calculated for the mission. After building, the message
 * passes through the synchronization context's templates. New senders and receivers are saved
 * before the message, and the returned id feeds the change event, creation record and history
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageCreators;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Services.Messages.Internal.MessageBuilding;
using DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Messages.Internal.MessageCreators;

internal class NoteMessageCreator : BaseMessageCreator, IMessageCreator
{
    /// <summary>
    /// Used only when the DTO names a receiver, to work out transport way and asynchronous sending.
    /// </summary>
    private readonly IMessageTransportWaySubservice messageTransportWaySubservice;
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly IMessageDateTimeProvider messageDateTimeProvider;
    private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

    /// <summary>
    /// The builder below writes MessageCategoryEnum.Note directly, which is the same value this
    /// property reports and passes to the transport-way calculation.
    /// </summary>
    public MessageCategoryEnum MessageCategory => MessageCategoryEnum.Note;

    /// <summary>
    /// Unlike the constructor parameters, the base call keeps receiver before sender, and both
    /// orders happen to match here.
    /// </summary>
    public NoteMessageCreator(
        IRepository<MessageReceiver> messageReceiverRepository,
        IRepository<MessageSender> messageSenderRepository,
        IMessageTransportWaySubservice messageTransportWaySubservice,
        IRepository<Message> messageRepository,
        IMessageOperationContext messageOperationContext,
        IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IMessageDateTimeProvider messageDateTimeProvider,
        IMessageOperatingUserProvider messageOperatingUserProvider) : base(
        messageReceiverRepository,
        messageSenderRepository)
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
        CheckForNulls(messageDto);

        // Requested with createIfNecessary: true so template application and the creation record
        // below have a context to use.
        var synchronizationContext = this.messageSynchronizationContextProvider.GetContext(createIfNecessary: true);

        // The position is built from the DTO's longitude, latitude and address as given, with no
        // validation here.
        var mapPosition = new GeoLocation(
            messageDto.MapLongitude,
            messageDto.MapLatitude,
            messageDto.MapAddress);

        // No receiver means no calculation: transportWayResult stays null, and the null-coalescing
        // below falls back to messageDto.TransportWay and to synchronous sending.
        var transportWayResult = messageDto.Receiver != null
            ? await this.messageTransportWaySubservice.CalculateTransportWayForReceiver(
                messageDto,this.MessageCategory)
            : null;

        var messageOperatingUser = await this.messageOperatingUserProvider.Get();

        // CheckForNulls only requires MissionId to have a value; an empty Guid still reaches this
        // call.
        var date = await this.messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);

        // Steps are added one at a time rather than chained so the type and subtype branch and the
        // attachment loop can be placed between them.
        var messageBuilder = new MessageBuilder();
        messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
        messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
        messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
        messageBuilder.Add(new MessageTextDefinition(messageDto.Text));
        messageBuilder.Add(new MessageCategoryDefinition(MessageCategoryEnum.Note));
        messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
        messageBuilder.Add(new MessageAccuracyDefinition(messageDto.Accuracy));
        messageBuilder.Add(new MessageDirectionDefinition(messageDto.Direction));
        messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
        messageBuilder.Add(new MessagePriorityDefinition(messageDto.Priority));
        // For example, with a receiver the calculated transport way wins even if the DTO carries
        // another one; without a receiver the DTO's value is used.
        messageBuilder.Add(new MessageTransportWayDefinition(
            transportWayResult?.MessageTransportWay ?? messageDto.TransportWay));
        messageBuilder.Add(new MessageMapPositionDefinition(mapPosition));
        messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));
        messageBuilder.AddIfNotNull(new MessageReceiverDefinition(messageDto.Receiver));
        // DateCreated overrides the calculated date when the DTO supplies it; a DTO with no
        // DateCreated is stamped with the mission-calculated date.
        messageBuilder.AddStatusAndDate(
            MessageStatusEnum.Sent,
            messageDto.DateCreated.GetValueOrDefault(date),
            transportWayResult?.IsSentAsynchronously ?? false,
            messageDto.IsStorybookMessagePrint);
        // ExternalDateModified falls back to the same calculated date, so a DTO that sets neither
        // value gets equal creation and external modification dates.
        messageBuilder.Add(new MessageExternalDateModifiedDefinition(
            messageDto.ExternalDateModified.GetValueOrDefault(date)));
        messageBuilder.Add(new MessageExternalIdDefinition(messageDto.ExternalId));

        // The null-forgiving MessageTypeId!.Value is backed by CheckForNulls, which throws when
        // MessageTypeId has no value.
        if (messageDto.MessageSubTypeId.HasValue)
        {
            messageBuilder.Add(new MessageTypeAndSubtypeDefinition(
                               messageDto.MessageTypeId!.Value,
                               messageDto.MessageSubTypeId.Value));
        }
        else
        {
            messageBuilder.Add(new MessageTypeAndSubtypeDefinition(messageDto.MessageTypeId!.Value));
        }

        // Attachments is guaranteed non-null by CheckForNulls; an empty list simply adds no
        // attachment definitions.
        foreach (var attachment in messageDto.Attachments)
        {
            messageBuilder.Add(new MessageAttachmentDefinition(attachment));
        }

        var message = messageBuilder.Create();
        // Templates may return a different instance, so the reassigned message is what gets stored
        // and reported.
        message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);
        var newSenderAndReceivers = await this.AddNewSendersAndReceiversIfAnyExist(message);
        // Senders and receivers are saved first, then the message, and the returned id is required
        // by the event and history entry.
        var messageId = await this.messageRepository.AddAsync(message);

        this.messageOperationContext.Add(new MissionMessageChangeInfoEvent(
            messageId,
            message,
            actionType: ActionTypeEnum.Add,
            changeType: null,
            newMessageSenders: newSenderAndReceivers.Senders,
            newMessageReceivers: newSenderAndReceivers.Receivers));

        synchronizationContext.AddMessageCreationInformation(message);
        await this.messageHistoryAddingSubservice.Add(
            messageId, message.Status, message.ViewStatus, messageOperatingUser);

        return message;
    }

    /// <summary>
    /// Each check throws ArgumentNullException naming the member: the DTO itself, Attachments,
    /// MessageTypeId, MissionId and Priority. Sender is not checked here, and MissionId is only
    /// required to have a value.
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

        if (!messageDto.MessageTypeId.HasValue)
        {
            throw new ArgumentNullException(nameof(messageDto.MessageTypeId));
        }

        if (!messageDto.MissionId.HasValue)
        {
            throw new ArgumentNullException(nameof(messageDto.MissionId));
        }

        if (!messageDto.Priority.HasValue)
        {
            throw new ArgumentNullException(nameof(messageDto.Priority));
        }
    }
}
