/*
 * Stores links between messages and attaches linked messages to lists of message DTOs or overview
 * contracts. A link is saved with a MessageId and an OtherMessageId, but it is read in both
 * directions: GetRelations matches either end and AreRelated checks both orders. Each list method
 * opens its own service scope and resolves another IRelatedMessageService to load the related
 * message data. It then loads the relation rows again to decide which of those messages belong to
 * each list entry.
 */
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages;

using Microsoft.Extensions.DependencyInjection;
using global::Common.Enums.EntityEnums;
using global::Common.Enums;
using global::Common;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using Dto = Dto.Messages.Querying;
using DomainServices.Interfaces.Messages;
using Framework.DataAccess.DataContext.Repositories;

internal class RelatedMessageService : IRelatedMessageService
{
    private readonly IServiceScopeFactory serviceScopeFactory;

    public RelatedMessageService(
        IServiceScopeFactory serviceScopeFactory,
        IRepository<MessageRelation> messageRelationRepository,
        IRepository<Message> messageRepository)
    {
        this.messageRelationRepository = messageRelationRepository;
        this.messageRepository = messageRepository;
        this.serviceScopeFactory = serviceScopeFactory;
    }

    /// <summary>
    /// Creates one relation per given id, stored only in the direction messageId to other id.
    /// Duplicate ids and existing pairs are not filtered out.
    /// </summary>
    public async Task AddRelations(Guid messageId, IEnumerable<Guid> idsOfOtherMessages)
    {
        await messageRelationRepository.AddRangeAsync(
            idsOfOtherMessages.Select(
                idOfOtherMessage => new MessageRelation
                {
                    MessageId = messageId,
                    OtherMessageId = idOfOtherMessage
                }));
    }

    public async Task<IList<RelatedMessageContract>> GetRelatedMessages(
        GetRelatedMessagesContract getRelatedMessagesContract)
    {
        // The returned ids include both ends of every matching relation, so the requested messages
        // that have any link are loaded too. For example, with relation A–B and input [A], the ids
        // are {A, B}.
        var idsOfRelatedMessages =
            await GetIdsOfRelatedMessages(getRelatedMessagesContract.IdsOfMessages);

        if (idsOfRelatedMessages.IsNullOrEmpty())
        {
            return new List<RelatedMessageContract>();
        }

        // The query projects to an anonymous type so that only these columns and the two type
        // names are read. The contracts are then built in memory from the loaded rows.
        var messages = await messageRepository.GetMany(m => idsOfRelatedMessages!.Contains(m.Id))
            .AsNoTracking().Select(
                m => new
                {
                    m.Id,
                    m.Text,
                    m.LocalNumber,
                    m.GlobalNumber,
                    MessageTypeName = m.MessageType.Name,
                    MessageSubTypeName = m.MessageSubType.Name,
                    m.Category
                }).ToListAsync();
        var relatedMessages = messages.Select(
            m => new RelatedMessageContract()
            {
                MessageId = m.Id,
                Text = m.Text,
                LocalNumber = m.LocalNumber,
                GlobalNumber = m.GlobalNumber,
                MessageTypeName = m.MessageTypeName,
                MessageSubTypeName = m.MessageSubTypeName,
                Category = new EnumContract<MessageCategoryEnum>(m.Category)
            }).ToList();

        return relatedMessages;
    }

    private async Task<IEnumerable<Guid>> GetIdsOfRelatedMessages(IEnumerable<Guid> idsOfMessages)
    {
        var messageRelations = await GetRelations(messageRelationRepository, idsOfMessages);

        // Taking both ends and applying Distinct means a message linked to several inputs appears
        // once.
        var otherRelatedMessageIds = messageRelations
            .SelectMany(m => new[] { m.MessageId, m.OtherMessageId })
            .Distinct()
            .ToArray();

        return otherRelatedMessageIds;
    }

    public async Task<List<Dto.MessageDto>> GetRelatedMessagesForMessageListAsync(List<Dto.MessageDto> messages)
    {
        var messageIds = messages.Select(m => m.Entity.Id).ToList();

        // Disposing the scope at the end of the method also disposes the service and repository
        // resolved from it, so all queries here run on that scope's instances.
        using var scope = serviceScopeFactory.CreateScope();

        var relatedMessageService = scope.ServiceProvider.GetRequiredService<IRelatedMessageService>();
        var relatedMessages = await relatedMessageService.GetRelatedMessages(
            new GetRelatedMessagesContract
            {
                IdsOfMessages = messageIds
            });

        // When nothing is related, the list is returned unchanged and RelatedMessages is left as
        // it was on each DTO.
        if (relatedMessages.IsNullOrEmpty())
        {
            return messages;
        }

        var relations = await GetRelations(scope.ServiceProvider.GetRequiredService<IRepository<MessageRelation>>(), messageIds);

        foreach (var message in messages)
        {
            // For message A, the list keeps B only if a relation A–B or B–A exists. A itself is in
            // relatedMessages but is dropped unless it is linked to itself.
            message.RelatedMessages = relatedMessages
                .Where(r => AreRelated(relations, message.Entity.Id, r.MessageId)).ToList();
        }

        return messages;
    }

    public async Task<List<OverviewMessageContract>> GetRelatedMessagesForMessageContractListAsync(
        List<OverviewMessageContract> messages)
    {
        var messageIds = messages.Select(m => m.Id).ToList();

        using var scope = serviceScopeFactory.CreateScope();

        var relatedMessageService = scope.ServiceProvider.GetRequiredService<IRelatedMessageService>();
        // This path has no early return, so every entry gets a list, which is empty when nothing
        // is related.
        var relatedMessages = await relatedMessageService.GetRelatedMessages(
            new GetRelatedMessagesContract
            {
                IdsOfMessages = messageIds
            });

        var relations = await GetRelations(scope.ServiceProvider.GetRequiredService<IRepository<MessageRelation>>(), messageIds);

        foreach (var message in messages)
        {
            message.RelatedMessage = relatedMessages
                .Where(r => AreRelated(relations, message.Id, r.MessageId)).ToList();
        }

        return messages;
    }

    /// <summary>
    /// A relation matches if either of its ends is in messageIds. This makes lookups independent of
    /// the direction in which AddRelations stored the pair.
    /// </summary>
    private static Task<List<MessageRelation>> GetRelations(IRepository<MessageRelation> repository, IEnumerable<Guid> messageIds)
    {
        return repository
            .GetMany(r => messageIds.Contains(r.MessageId) || messageIds.Contains(r.OtherMessageId))
            .AsNoTracking()
            .ToListAsync();
    }

    /// <summary>
    /// The check is symmetric and scans all relations for each pair it tests.
    /// </summary>
    private static bool AreRelated(IEnumerable<MessageRelation> relations, Guid messageId, Guid otherMessageId)
    {
        return relations.Any(
            x => (x.MessageId == messageId && x.OtherMessageId == otherMessageId) ||
                 (x.MessageId == otherMessageId && x.OtherMessageId == messageId));
    }

    /// <summary>
    /// Set from the constructor and used by AddRelations and GetRelatedMessages. The list methods
    /// use the scoped repository instead.
    /// </summary>
    private Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.Messages.MessageRelation>
        messageRelationRepository;

    private Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.Messages.Message>
        messageRepository;
}
