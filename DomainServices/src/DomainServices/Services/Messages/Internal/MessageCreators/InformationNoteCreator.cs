/*
 * Builds, stores and records a message of the information-note category from a MessageDto.
 * CreateMessage validates the input, then gathers the operating user, a map position, an optional
 * receiver-based transport way and the text, adding the formatted type text when a type id is
 * given. It feeds these as definitions into a MessageBuilder. The built message goes through the
 * synchronization context's creation templates, and new senders and receivers are registered
 * through the base class before the message is saved. Afterwards a change event is queued on the
 * operation context, creation information is handed back to the same synchronization context, and
 * a history entry is written.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageCreators;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Services.Messages.Internal.MessageBuilding;
using DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;
using DomainServices.Services.Messages.Synchronization;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Common;

namespace DomainServices.Services.Messages.Internal.MessageCreators;

internal class InformationNoteCreator : BaseMessageCreator, IMessageCreator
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
    private readonly IMessageReceiverAndSenderSubservice messageReceiverAndSenderSubservice;


    /// <summary>
    /// Used both as the category definition of the built message and as the category passed to the
    /// transport-way calculation.
    /// </summary>
    public MessageCategoryEnum MessageCategory => MessageCategoryEnum.InformationNote;


    public InformationNoteCreator(
        IRepository<MessageSender> messageSenderRepository,
        IRepository<MessageReceiver> messageReceiverRepository,
        IMessageReceiverAndSenderSubservice messageReceiverAndSenderSubservice,
        IMessageTransportWaySubservice messageTransportWaySubservice,
        IRepository<Message> messageRepository,
        IRepository<MessageType> messageTypeRepository,
        IMessageOperationContext messageOperationContext,
        IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IMessageDateTimeProvider messageDateTimeProvider,
        IMessageOperatingUserProvider messageOperatingUserProvider,
        IMessageTypeTextFormatterService messageTypeTextFormatterService
    ) : base(messageReceiverRepository, messageSenderRepository)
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
        this.messageReceiverAndSenderSubservice = messageReceiverAndSenderSubservice;
    }


    /// <summary>
    /// Returns the message instance that was saved and reported, which is the one the creation
    /// templates produced, not necessarily the one the builder created.
    /// </summary>
    public async Task<Message> CreateMessage(MessageDto messageDto)
    {
        // Must run first: it guarantees ParentMessageId has a value, so the later
        // ParentMessageId!.Value reads cannot throw, and it guarantees Attachments is non-null for
        // the loop further down.
        CheckForNulls(messageDto);

        // The same context instance is used twice, to apply creation templates before saving and
        // to receive creation information after saving.
        MessageSynchronizationContext synchronizationContext = messageSynchronizationContextProvider.GetContext(true);

        // Built unconditionally from the three map fields, in the order longitude, latitude,
        // address, even when the DTO carries no map data.
        GeoLocation mapPosition = new GeoLocation(messageDto.MapLongitude, messageDto.MapLatitude, messageDto.MapAddress);
        // Only a message with a receiver gets a calculated transport way; without one the result
        // stays null, so the transport way falls back to the DTO value and the asynchronous flag
        // falls back to false below.
        MessageTransportWayResultDto? transportWayResult = messageDto.Receiver == null ?
             null : await messageTransportWaySubservice.CalculateTransportWayForReceiver(
                messageDto, MessageCategory);
        MessageOperatingUserContract messageOperatingUser = await messageOperatingUserProvider.Get();

        MessageBuilder messageBuilder = new MessageBuilder();
        
        if (messageDto.MessageTypeId != null)
        {
            // The type text is looked up from the parent message id together with the type and
            // optional subtype ids, and is stored alongside the possibly null text.
            string subTypeName = await messageTypeTextFormatterService.GetText(messageDto.ParentMessageId!.Value, messageDto.MessageTypeId, messageDto.MessageSubTypeId);

            messageBuilder.Add(new MessageNullableTextWithTypeDefinition(messageDto.Text, subTypeName));
        }
        else
        {
            messageBuilder.Add(new MessageNullableTextDefinition(messageDto.Text));

            // A note with neither a type nor any text has no content, so it is forced to NotSent,
            // whatever status the caller asked for. A typed note with empty text keeps the
            // requested status, because the type text gives it content.
            if (string.IsNullOrEmpty(messageDto.Text))
            {
                messageDto.Status = MessageStatusEnum.NotSent;
            }
        }

        messageBuilder.Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId));
        messageBuilder.Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId));
        messageBuilder.Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId));
        messageBuilder.Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey));
        messageBuilder.Add(new MessageCategoryDefinition(MessageCategory));
        messageBuilder.Add(new MessageAccuracyDefinition(messageDto.Accuracy));
        messageBuilder.Add(new MessageDirectionDefinition(messageDto.Direction));
        // With a receiver, the calculated way is used when the result provides one. Without a
        // receiver, transportWayResult is null and messageDto.TransportWay is used instead.
        messageBuilder.Add(new MessageTransportWayDefinition(transportWayResult?.MessageTransportWay ?? messageDto.TransportWay));
        messageBuilder.Add(new MessageMapPositionDefinition(mapPosition));
        messageBuilder.Add(new MessageSenderDefinition(messageDto.Sender));
        messageBuilder.Add(new MessageReceiverDefinition(messageDto.Receiver));
        messageBuilder.Add(new MessageParentMessageDefinition(messageDto.ParentMessageId!.Value));
        messageBuilder.Add(new MessagePriorityDefinition(messageDto.Priority));
        // The status passed here may already have been overwritten to NotSent above. The timestamp
        // comes from the date-time provider keyed by MissionId, which this creator allows to be
        // null.
        messageBuilder.AddStatusAndDate(
            messageDto.Status, await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId),
            isMessageSentAsynchronously: transportWayResult?.IsSentAsynchronously ?? false, messageDto.IsStorybookMessagePrint);

        // MissionId is optional for information notes, so the mission definition is only added
        // when one is present.
        if (messageDto.MissionId.HasValue)
        {
            messageBuilder.Add(new MessageMissionIdDefinition(messageDto));
        }

        foreach (MessageAttachmentDto attachment in messageDto.Attachments)
        {
            messageBuilder.Add(new MessageAttachmentDefinition(attachment));
        }

        Message newMessage = messageBuilder.Create();

        // The templates may return a different instance, so the variable is reassigned, and every
        // later step works on the returned message.
        newMessage = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(newMessage);

        (List<string> newSenders, List<string> newReceivers) newSenderAndReceivers = await AddNewSendersAndReceiversIfAnyExist(newMessage);
        // Saving happens after new senders and receivers are registered, and the id returned here
        // keys both the change event and the history entry.
        Guid messageId = await messageRepository.AddAsync(newMessage);

        messageOperationContext.Add(new MissionMessageChangeInfoEvent(
            messageId,
            newMessage,
            ActionTypeEnum.Add,
            null, // or change type
            newSenderAndReceivers.newSenders,
            newSenderAndReceivers.newReceivers
        ));

        synchronizationContext.AddMessageCreationInformation(newMessage);

        // History takes Status and ViewStatus from the built message rather than the DTO, since
        // the builder and templates decide the final values.
        await messageHistoryAddingSubservice.Add(messageId, newMessage.Status, newMessage.ViewStatus, messageOperatingUser);

        return newMessage;
    }


    /// <summary>
    /// Throws ArgumentNullException for a null DTO, a null Attachments list or a missing
    /// ParentMessageId. Text, Receiver and MissionId may be null here.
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

        if (!messageDto.ParentMessageId.HasValue)
        {
            throw new ArgumentNullException(nameof(messageDto.ParentMessageId));
        }
    }
}
