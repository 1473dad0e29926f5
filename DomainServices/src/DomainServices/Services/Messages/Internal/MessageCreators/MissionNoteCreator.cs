/*
 * Turns a MessageDto into a stored mission note message. Priority, accuracy, direction and the
 * Sent status are fixed here rather than taken from the DTO. CreateMessage validates the input,
 * fetches the synchronization context, the operating user and a date calculated for the DTO's
 * mission, then builds the message and lets the context apply creation templates. New senders and
 * receivers are saved through the base class first, then the message. The id returned by that save
 * is required by the change event, the context's creation record and the history entry that
 * follow.
 */
using System;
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

internal class MissionNoteCreator : BaseMessageCreator, IMessageCreator
{
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly IMessageDateTimeProvider messageDateTimeProvider;
    private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

    /// <summary>
    /// This value is both what the creator reports and the category it stamps on each message it
    /// builds.
    /// </summary>
    public MessageCategoryEnum MessageCategory => MessageCategoryEnum.MissionNote;

    /// <summary>
    /// Constructor parameters list the sender repository first, but the base constructor receives
    /// the receiver repository first.
    /// </summary>
    public MissionNoteCreator(
        IRepository<MessageSender> messageSenderRepository,
        IRepository<MessageReceiver> messageReceiverRepository,
        IRepository<Message> messageRepository,
        IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
        IMessageOperationContext messageOperationContext,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IMessageDateTimeProvider messageDateTimeProvider,
        IMessageOperatingUserProvider messageOperatingUserProvider) : base(
        messageReceiverRepository,
        messageSenderRepository)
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
        CheckForNulls(messageDto);

        // With createIfNecessary: true a context is requested even when none exists yet; it is
        // used below for templates and the creation record without a null check.
        var synchronizationContext = this.messageSynchronizationContextProvider.GetContext(createIfNecessary: true);
        var messageOperatingUser = await this.messageOperatingUserProvider.Get();

        // The date depends on the mission, and CheckForNulls guarantees MissionId is present and
        // not Guid.Empty before this call.
        var date = await this.messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);

        // Only the receiver is optional here, added through AddIfNotNull; text, group key and
        // transport way come straight from the DTO without checks.
        var message = new MessageBuilder()
            .Add(new MessageCreatorRoleIdDefinition(messageOperatingUser.RoleId))
            .Add(new MessageCreatorUserIdDefinition(messageOperatingUser.UserId))
            .Add(new MessageCreatorDepartmentStationIdDefinition(messageOperatingUser.DepartmentStationId))
            .Add(new MessageTextDefinition(messageDto.Text))
            .Add(new MessageCategoryDefinition(this.MessageCategory))
            .Add(new MessageGroupKeyDefinition(messageDto.MessageGroupKey))
            .Add(new MessageAccuracyDefinition(MessageAccuracyEnum.Exact))
            .Add(new MessageDirectionDefinition(MessageDirectionEnum.Outgoing))
            .Add(new MessageMissionIdDefinition(messageDto))
            .Add(new MessagePriorityDefinition(MessagePriorityEnum.Normal))
            .Add(new MessageTransportWayDefinition(messageDto.TransportWay))
            .Add(new MessageStatusDefinition(MessageStatusEnum.Sent, DateTime.UtcNow))
            .AddIfNotNull(new MessageReceiverDefinition(messageDto.Receiver))
            .Add(new MessageSenderDefinition(messageDto.Sender))
            .AddStatusAndDate(MessageStatusEnum.Sent, date, isMessageSentAsynchronously: false, isStorybookMessagePrint: messageDto.IsStorybookMessagePrint)
            .Create();

        // Templates may return a new instance, so the reassignment makes the persisted message the
        // templated one.
        message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);
        // Senders and receivers not yet stored are saved ahead of the message, and the returned
        // sets go into the change event.
        var newSenderAndReceivers = await this.AddNewSendersAndReceiversIfAnyExist(message);
        // The change event and the history entry below both take this id, which is why they come
        // after the save.
        var messageId = await this.messageRepository.AddAsync(message);

        this.messageOperationContext.Add(new MissionMessageChangeInfoEvent(
            messageId,
            message,
            actionType: ActionTypeEnum.Add,
            changeType: null,
            newMessageSenders: newSenderAndReceivers.Senders,
            newMessageReceivers: newSenderAndReceivers.Receivers));

        synchronizationContext.AddMessageCreationInformation(message);
        // The history entry records the final status and view status of the saved message together
        // with the operating user.
        await this.messageHistoryAddingSubservice.Add(
            messageId, message.Status, message.ViewStatus, messageOperatingUser);

        return message;
    }

    /// <summary>
    /// Rejects a null DTO, a null Sender and a MissionId that is either absent or Guid.Empty, each
    /// with ArgumentNullException.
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

        if (!messageDto.MissionId.HasValue || (messageDto.MissionId == Guid.Empty))
        {
            throw new ArgumentNullException(nameof(messageDto.MissionId));
        }
    }
}
