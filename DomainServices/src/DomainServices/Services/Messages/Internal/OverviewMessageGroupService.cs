/*
 * Expands message ids to every message in the same group, where a group is the set of messages
 * with equal MessageGroupKey, ParentMessageId and Category. A single id is looked up and passed to
 * the Message overload, which queries its group directly. Several ids instead go through a
 * self-join of the repository on those three fields, and the result is merged with the input ids.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal;

public class OverviewMessageGroupService : IOverviewMessageGroupService
{
    private readonly IRepository<Message> messageRepository;

    public OverviewMessageGroupService(IRepository<Message> messageRepository)
    {
        this.messageRepository = messageRepository;
    }

    public async Task<IEnumerable<Guid>> GetIdsOfAllMessagesBelongingToGroups(IEnumerable<Guid> ids)
    {
        var idsOfAllMessagesBelongingToGroups = ids.ToList();

        // With exactly one id, an unknown id is returned unchanged, while a known one yields its
        // group's ids, itself included.
        if (idsOfAllMessagesBelongingToGroups.Count == 1)
        {
            var m = await messageRepository.GetFirstOrDefaultAsync(m => idsOfAllMessagesBelongingToGroups.Contains(m.Id));
            if (m is not null)
            {
                var idsOfMessagesBelongingToAGroup = await GetIdsOfAllMessagesBelongingToGroups(m);
                return idsOfMessagesBelongingToAGroup;
            }
            else
            {
                return idsOfAllMessagesBelongingToGroups;
            }
        }

        var idsOfMessagesIdentifyingTheGroup = messageRepository.GetMany(m => idsOfAllMessagesBelongingToGroups.Contains(m.Id));

        // Pairs each found message with every message sharing its three group fields. Self-pairs
        // are dropped because those ids are already in the input.
        var idsOfMessagesReferringToMessageThatBelongToGroupAndNotInTheListOfIdentifyingMessages = await idsOfMessagesIdentifyingTheGroup
            .Join(messageRepository.GetAll(),
                  message => new { message.MessageGroupKey, message.ParentMessageId, message.Category },
                  messageInGroup => new { messageInGroup.MessageGroupKey, messageInGroup.ParentMessageId, messageInGroup.Category },
                  (message, messageInGroup) => new { message, messageInGroup })
            .Where(t => t.messageInGroup.Id != t.message.Id)
            .Select(t => t.messageInGroup.Id).ToListAsync();

        // Input ids stay even when no message matched them, and Distinct removes repeats when
        // several inputs share a group.
        return idsOfAllMessagesBelongingToGroups.Concat(idsOfMessagesReferringToMessageThatBelongToGroupAndNotInTheListOfIdentifyingMessages).Distinct();
    }

    public async Task<List<Guid>> GetIdsOfAllMessagesBelongingToGroups(Message m)
    {
        // A null message gives an empty list rather than a query.
        if (m is null) return new List<Guid>();

        return await messageRepository
            .GetMany(me => me.MessageGroupKey == m.MessageGroupKey && me.ParentMessageId == m.ParentMessageId && me.Category == m.Category)
            .Select(me => me.Id).ToListAsync();
    }
}
