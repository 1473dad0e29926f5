/*
 * Reads message history as info contracts for one or many message ids, leaving out attachments
 * unless asked. It also returns a message's initials and its history entity.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages.MessageHistory;

namespace DomainServices.Interfaces.Messages;

public interface IMessageHistoryService
{
    Task<IEnumerable<MessageInfoContract>> GetHistory(IEnumerable<Guid> messagesIds, bool includeAttachments = false);

    Task<IEnumerable<MessageInfoContract>> GetHistory(Guid messageId, bool includeAttachments = false);

    string GetInitials(Guid messageId);

    MessageHistory GetMessageHistory(Guid messageId);
}
