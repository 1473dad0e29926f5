/*
 * Turns a MessageDto into a stored map note message, filling most fields with fixed values: exact
 * accuracy, outgoing direction, normal priority and a synchronous Sent status. CreateMessage
 * validates the DTO, gathers the operating user, a mission-based date and the synchronization
 * context, and builds the message. The context then applies its creation templates, and the base
 * class stores new senders and receivers before the message is saved. The saved message's id feeds
 * a change event on the shared operation context, the context's creation record and a history
 * entry, so all three come after the save.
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

internal class MapNoteCreator : BaseMessageCreator, IMessageCreator
{
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly IMessageDateTimeProvider messageDateTimeProvider;
    private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

    /// <summary>
    /// The same value is written into every message this creator builds, so the exposed category
    /// and the stored one agree.
    /// </summary>
    public MessageCategoryEnum MessageCategory => MessageCategoryEnum.MapNote;

    /// <summary>
    /// The base constructor takes the receiver repository before the sender repository, the reverse
    /// of this constructor's parameter order.
    /// </summary>
    public MapNoteCreator(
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

        // Passing createIfNecessary: true asks for a context to be made when none exists yet; the
        // calls further down use it without a null check.
        var synchronizationContext = this.messageSynchronizationContextProvider.GetContext(createIfNecessary: true);
        var messageOperatingUser = await this.messageOperatingUserProvider.Get();

        // CheckForNulls has already rejected a missing or empty MissionId, so a real mission id
        // reaches this per-mission date calculation, whose result becomes the Sent date below.
        var date = await this.messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);

        // The receiver is optional and goes through AddIfNotNull, while the sender, already
        // checked for null, is added directly.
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
            .AddIfNotNull(new MessageReceiverDefinition(messageDto.Receiver))
            .Add(new MessageSenderDefinition(messageDto.Sender))
            .AddStatusAndDate(MessageStatusEnum.Sent, date, isMessageSentAsynchronously: false, isStorybookMessagePrint: messageDto.IsStorybookMessagePrint)
            .Create();

        // The templates may hand back a different instance, so the result replaces message and
        // every later step works on it.
        message = synchronizationContext.ApplyMessageCreationTemplatesIfNecessary(message);
        // New senders and receivers are stored before the message itself and returned so the
        // change event can report them.
        var newSenderAndReceivers = await this.AddNewSendersAndReceiversIfAnyExist(message);
        // The id returned here is needed by the change event and the history entry, so both must
        // stay after this call.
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
    /// Each failure throws ArgumentNullException naming the member: a null DTO, a null Sender, or a
    /// MissionId that is absent or equal to Guid.Empty.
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
