/*
 * Appends a history row for a message, recording status, view status, acting role and user. The
 * four-argument Add does all the work. The two shorter overloads take the missing status or view
 * status from the newest existing history row, and fall back to Open or None when the message has
 * none. The timestamp comes from a provider keyed by the message's mission. The synchronization
 * context is used twice: it may swap in a template before the insert, and it registers creation
 * information after it.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Messages;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal;

internal class MessageHistoryAddingSubservice : IMessageHistoryAddingSubservice
{
    private readonly IRepository<MessageHistory> messageHistoryRepository;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageDateTimeProvider dateTimeProvider;

    public MessageHistoryAddingSubservice(
        IRepository<MessageHistory> messageHistoryRepository,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IRepository<Message> messageRepository,
        IMessageDateTimeProvider messageDateTimeProvider)
    {
        this.messageHistoryRepository = messageHistoryRepository;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        this.messageRepository = messageRepository;
        this.dateTimeProvider = messageDateTimeProvider;
    }

    public async Task Add(Guid messageId, MessageStatusEnum messageStatus, MessageViewStatusEnum messageViewStatus, MessageOperatingUserContract messageOperatingUser)
    {
        // The view status is normalized through GetViewedByReceiverOrNone before storing, so every
        // overload ends up storing the normalized value.
        messageViewStatus = messageViewStatus.GetViewedByReceiverOrNone();

        //so we can precisely set local time for historyMessage
        var missionId = await messageRepository.GetMany(x => x.Id == messageId).Select(x => x.MissionId).SingleAsync();
        var date = await dateTimeProvider.GetCalculatedUtcNow(missionId);

        // DateCreated and DateModified get the same computed value, so a new row always starts
        // unmodified.
        var messageHistory = new MessageHistory
        {
            Status = messageStatus,
            ViewStatus = messageViewStatus,
            RoleId = messageOperatingUser.RoleId,
            UserId = messageOperatingUser.UserId,
            MessageId = messageId,

            DateCreated = date,
            DateModified = date,
        };

        // The returned object replaces the one built above, and the Id and SiteId sent to the
        // context below come from it.
        messageHistory = messageSynchronizationContextProvider.GetContext(true).ApplyTemplateIfNecessary(messageHistory);

        await messageHistoryRepository.AddAsync(messageHistory);

        // Runs only after AddAsync, so the context is given the Id and SiteId of the row that was
        // actually added.
        messageSynchronizationContextProvider.GetContext(true).AddMessageHistoryCreationInformation(messageHistory.Id, messageOperatingUser.RoleId, messageHistory.DateCreated, messageHistory.SiteId, missionId);
    }

    public async Task Add(Guid messageId, MessageStatusEnum messageStatus, MessageOperatingUserContract messageOperatingUser)
    {
        var historyDto = await GetLatestMessageHistoryDto(messageId);
        // With no earlier history the view status becomes None; otherwise the latest row's view
        // status carries over.
        await Add(messageId, messageStatus, historyDto?.ViewStatus ?? MessageViewStatusEnum.None, messageOperatingUser);
    }

    public async Task Add(Guid messageId, MessageViewStatusEnum messageViewStatus, MessageOperatingUserContract messageOperatingUser)
    {
        messageViewStatus = messageViewStatus.GetViewedByReceiverOrNone();
        var historyDto = await GetLatestMessageHistoryDto(messageId);
        // With no earlier history the status becomes Open; otherwise the latest row's status
        // carries over.
        await Add(messageId, historyDto?.Status ?? MessageStatusEnum.Open, messageViewStatus, messageOperatingUser);
    }

    /// <summary>
    /// Orders by DateCreated descending and takes the first row, projecting only the two status
    /// fields; it yields null when the message has no history yet.
    /// </summary>
    private Task<MessageHistoryDto> GetLatestMessageHistoryDto(Guid messageId)
    {
        return messageHistoryRepository.GetMany(x => x.MessageId == messageId)
            .OrderByDescending(x => x.DateCreated)
            .Select(x => new MessageHistoryDto { ViewStatus = x.ViewStatus, Status = x.Status })
            .FirstOrDefaultAsync();
    }

    private class MessageHistoryDto
    {
        public MessageStatusEnum Status { get; set; }

        public MessageViewStatusEnum ViewStatus { get; set; }
    }
}
