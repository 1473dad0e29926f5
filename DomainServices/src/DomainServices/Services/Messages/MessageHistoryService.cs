/*
 * Builds message conversation histories and looks up the history record and sender initials for a
 * single message. GetHistory first collects the group keys of the requested messages. It then
 * loads every message that shares one of those keys or was requested by id, projects each into a
 * contract inside the database query, and sorts the results by creation date. Replies are linked
 * to their parents in memory, and only top-level messages are returned.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages.MessageHistory;
using DomainServices.Interfaces.Messages;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages
{
    internal class MessageHistoryService : IMessageHistoryService
    {
        private readonly IRepository<Message> _messageRepository;
        private readonly IRepository<MessageHistory> _messageHistoryRepository;

        public MessageHistoryService(IRepository<Message> messageRepository, IRepository<MessageHistory> messageHistoryRepositor)
        {
            this._messageRepository = messageRepository;
            this._messageHistoryRepository = messageHistoryRepositor;
        }

        public async Task<IEnumerable<MessageInfoContract>> GetHistory(IEnumerable<Guid> messagesIds, bool includeAttachments)
        {
            // Resolving group keys first pulls in the rest of each conversation, not just the
            // messages named in the request.
            var groupKeys = await GetMessagesGroupKeys(messagesIds);

            var query = _messageRepository
                .GetMany(m => groupKeys.Contains(m.MessageGroupKey) || messagesIds.Contains(m.Id));

            // Attachments are only eager-loaded on request, so plain history queries avoid the
            // extra join.
            if (includeAttachments)
                query = query.Include(m => m.Attachments);

            var messages = await GetQueryableMessageInfoContract(query)
                .OrderBy(x => x.DateCreated)
                .AsNoTracking()
                .ToListAsync();

            foreach (var message in messages)
            {
                // Every message gets its own Children list from the same flat list, so
                // grandchildren nest under their parents. Because the list is already sorted, each
                // Children list stays in creation order.
                message.Children = messages.Where(x => x.ParentMessageId == message.Id).ToList();
            }

            // A reply whose parent was not loaded is neither a root nor anyone's child, so it is
            // absent from the result.
            return messages.Where(x => !x.ParentMessageId.HasValue);
        }

        public async Task<IEnumerable<MessageInfoContract>> GetHistory(Guid messageId, bool includeAttachments)
        {
            return await GetHistory(new[] { messageId }, includeAttachments);
        }

        public string GetInitials(Guid messageId)
        {

            // The "User" include path loads the user navigation, so Initials can be read without a
            // further query.
            var messageHistory = _messageHistoryRepository.GetFirstOrDefault(x => x.MessageId == messageId, "User");
            if (messageHistory is not null && messageHistory.User is not null)
            {
                return messageHistory.User.Initials;
            }
            // An empty string is returned both when no history row exists and when the row has no
            // user.
            return String.Empty;
        }

        public MessageHistory GetMessageHistory(Guid messageId)
        {
            return _messageHistoryRepository.GetFirstOrDefault(x => x.MessageId == messageId, "User");

        }
        /// <summary>
        /// The projection runs in the database. For processing notes, both receiver fields take the
        /// parent message's receiver. Otherwise IsCC decides which of the two fields gets the
        /// receiver text, and the other is left empty.
        /// </summary>
        private IQueryable<MessageInfoContract> GetQueryableMessageInfoContract(IQueryable<Message> messages)
        {
            return messages.Select(x => new MessageInfoContract
            {
                Id = x.Id,
                Text = x.Text,
                MessageTypeName = x.MessageType.Name,
                MessageSubTypeName = x.MessageSubType.Name,
                DateCreated = x.DateCreated,
                DateReminder = x.DateReminder,
                SenderName = x.Sender.Text,
                ReceiverName = x.Category == MessageCategoryEnum.ProcessingNote ? x.ParentMessage.Receiver.Text : x.Receiver.IsCC ? String.Empty : x.Receiver.Text,
                CcReceiverName = x.Category == MessageCategoryEnum.ProcessingNote ? x.ParentMessage.Receiver.Text : x.Receiver.IsCC ? x.Receiver.Text : String.Empty,
                Priority = x.Priority,
                LocalNumber = x.LocalNumber,
                GlobalNumber = x.GlobalNumber,
                Status = x.Status,
                Viewed = x.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByReceiver),
                Category = new(x.Category),
                ParentMessageId = x.ParentMessageId,
                IsInMission = x.MissionId.HasValue,
                CreatorUserName = x.CreatorUser.Name,
                Mission = x.Mission,
                Attachments = x.Attachments
            });
        }


        private async Task<IEnumerable<Guid>> GetMessagesGroupKeys(IEnumerable<Guid> messagesIds)
        {
            // Empty keys are dropped; otherwise the Contains check in GetHistory would match every
            // other ungrouped message.
            return await _messageRepository.GetMany(x => messagesIds.Contains(x.Id))
                .AsNoTracking().Select(x => x.MessageGroupKey).Distinct().Where(x => x != Guid.Empty)
                .ToListAsync();
        }
    }
}
