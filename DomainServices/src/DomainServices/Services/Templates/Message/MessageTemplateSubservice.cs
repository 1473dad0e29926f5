/*
 * Copies every message of a source mission into a cloned mission and, when configured, copies the
 * mission's message numbers as well. Clone is the entry point: it does nothing and returns null
 * unless messages are to be cloned. Messages are cloned first, and each copy is recorded against
 * its original message id. The message-number step then uses that map to attach each copied number
 * to the copied message. Both steps read the source and target mission ids from
 * ClonedEntityDto.ClonedMission, so that pair must be filled before Clone is called. New rows are
 * only queued through the repositories here.
 */
using Common;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Templates;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Templates.Message;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Templates.Message;

public class MessageTemplateSubservice : IMessageTemplateSubservice
{
    private readonly IRepository<DomainModel.Entitites.Messages.Message> messageRepository;
    private readonly IRepository<MessageNumber> messageNumberRepository;

    public MessageTemplateSubservice(IRepository<DomainModel.Entitites.Messages.Message> messageRepository,
                                     IRepository<MessageNumber> messageNumberRepository)
    {
        this.messageRepository = messageRepository;
        this.messageNumberRepository = messageNumberRepository;
    }

    /// <summary>
    /// Callers must handle a null result, which means messages were not cloned at all, as distinct
    /// from an empty Messages list when the source mission has no messages.
    /// </summary>
    public async Task<CloneMessagesResultContract> Clone(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        if (!cloneConfiguration.CloneMessages)
        {
            return null;
        }

        return await DoCloning(clonedEntityDto, cloneConfiguration);
    }

    private async Task<CloneMessagesResultContract> DoCloning(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        // Messages must be cloned first because the number step looks up each copied message by
        // its original id in the returned map.
        var clonedMessagesAndParents = await CloneMessages(clonedEntityDto, cloneConfiguration);
        await CloneMessageNumbers(clonedEntityDto, cloneConfiguration, clonedMessagesAndParents);
        // The returned list holds the cloned messages, not the originals, in the map's enumeration
        // order.
        return new CloneMessagesResultContract() { Messages = clonedMessagesAndParents.Select(s => s.Value).ToList() };
    }

    private async Task<Dictionary<Guid, DomainModel.Entitites.Messages.Message>> CloneMessages(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        var messagesToClone = await GetMessagesEntitesToClone(clonedEntityDto);
        return await CloneMessageEntities(messagesToClone, clonedEntityDto, cloneConfiguration);
    }

    private async Task CloneMessageNumbers(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration, Dictionary<Guid, DomainModel.Entitites.Messages.Message> clonedMessagesAndParents)
    {
        if (cloneConfiguration.CloneMessageNumbers)
        {
            var messagesNumbersToClone = await GetMessageNumbersEntitesToClone(clonedEntityDto);
            await CloneMessageNumber(messagesNumbersToClone, clonedEntityDto, clonedMessagesAndParents, cloneConfiguration.CloneType);
        }
    }

    /// <summary>
    /// Returns a map from each original message id to its clone. The clone carries copies of its
    /// sender, optional receiver and both history lists. A duplicate original id would make
    /// Dictionary.Add throw.
    /// </summary>
    private async Task<Dictionary<Guid, DomainModel.Entitites.Messages.Message>> CloneMessageEntities(List<DomainModel.Entitites.Messages.Message> messagesToClone, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        var result = new Dictionary<Guid, DomainModel.Entitites.Messages.Message>();
        if (messagesToClone.Any())
        {
            foreach (var message in messagesToClone)
            {
                var clonedMessage = EntityCloningHelper.Clone(cloneConfiguration.CloneType, message);

                // Sender is cloned with no null check, so each source message is expected to have
                // a Sender loaded; only Receiver is treated as optional.
                var sender = EntityCloningHelper.Clone(cloneConfiguration.CloneType, message.Sender);

                if (message.Receiver != null)
                {
                    var receiver = EntityCloningHelper.Clone(cloneConfiguration.CloneType, message.Receiver);
                    clonedMessage.Receiver = receiver;
                    // The back-reference from the cloned receiver points at the new message, not
                    // at the source message it was copied from.
                    receiver.Message = clonedMessage;
                }

                // Moves the copy to the target mission; otherwise it would keep the source mission
                // id it was cloned with.
                clonedMessage.MissionId = clonedEntityDto.ClonedMission.CloneId;
                clonedMessage.Sender = sender;

                clonedMessage.MessageHistory = CloneMessageHistory(message.MessageHistory, clonedMessage, cloneConfiguration.CloneType);
                clonedMessage.MessageMarkerHistory = CloneMessageMarkerHistory(message.MessageMarkerHistory, clonedMessage, cloneConfiguration.CloneType);

                // The sender's back-reference is set after the histories are built; it only needs
                // to be in place before AddAsync adds the graph.
                sender.Message = clonedMessage;
                // Runs after the copy is built so that any number values carried over by the clone
                // are wiped when numbers are not being copied.
                ClearMessageNumber(cloneConfiguration, clonedMessage);
                await messageRepository.AddAsync(clonedMessage);
                // Keyed by the source message id, which is what CloneMessageNumber later looks up.
                result.Add(message.Id, clonedMessage);
            }
        }

        return result;
    }

    /// <summary>
    /// The MessageId key is reset to Guid.Empty here, while CloneMessageHistory uses null. The link
    /// to the new message comes through the Message navigation, which EF Core uses to fill the key
    /// when the graph is saved.
    /// </summary>
    private ICollection<MessageMarkerHistory> CloneMessageMarkerHistory(ICollection<MessageMarkerHistory> messageMarkerHistoryList, DomainModel.Entitites.Messages.Message clonedMessage, global::Common.Enums.CloneTypeEnum cloneType)
    {
        var clonedMessageMarkerHistoryList = new List<MessageMarkerHistory>();
        foreach (var originalMessageMarkerHistory in messageMarkerHistoryList)
        {
            var clonedMessageMarkerHistory = EntityCloningHelper.Clone(cloneType, originalMessageMarkerHistory);
            clonedMessageMarkerHistory.Message = clonedMessage;
            clonedMessageMarkerHistory.MessageId = Guid.Empty;

            clonedMessageMarkerHistoryList.Add(clonedMessageMarkerHistory);
        }

        return clonedMessageMarkerHistoryList;
    }

    private ICollection<MessageHistory> CloneMessageHistory(ICollection<MessageHistory> messageHistoryList, DomainModel.Entitites.Messages.Message clonedMessage, global::Common.Enums.CloneTypeEnum cloneType)
    {
        var clonedMesageHistoryList = new List<MessageHistory>();
        foreach (var originalMessageHistory in messageHistoryList)
        {
            var clonedMessageHistory = EntityCloningHelper.Clone(cloneType, originalMessageHistory);
            clonedMessageHistory.Message = clonedMessage;
            // Null is used here because this key is nullable; the Message navigation above
            // supplies the real link.
            clonedMessageHistory.MessageId = null;

            clonedMesageHistoryList.Add(clonedMessageHistory);
        }

        return clonedMesageHistoryList;
    }

    private async Task CloneMessageNumber(List<MessageNumber> messagesNumbersToClone, ClonedEntityDto clonedEntityDto, Dictionary<Guid, DomainModel.Entitites.Messages.Message> clonedMessagesAndParents, global::Common.Enums.CloneTypeEnum cloneType)
    {
        if (!messagesNumbersToClone.Any())
        {
            return;
        }

        foreach (var messageNumber in messagesNumbersToClone)
        {
            var clonedMessageNumber = EntityCloningHelper.Clone(cloneType, messageNumber);

            clonedMessageNumber.MissionId = clonedEntityDto.ClonedMission.CloneId;
            // Looks up the clone's MessageId in the map keyed by source message ids, so the copied
            // number must still carry its source message's id. A number whose message is not in
            // the map throws KeyNotFoundException.
            clonedMessageNumber.Message = clonedMessagesAndParents[clonedMessageNumber.MessageId];

            await messageNumberRepository.AddAsync(clonedMessageNumber);
        }
    }

    /// <summary>
    /// With CloneMessageNumbers off, both numbers are nulled on every cloned message; with it on,
    /// they are left as cloned and MessageNumber rows are copied as well.
    /// </summary>
    private void ClearMessageNumber(CloneConfigurationDto cloneConfiguration, DomainModel.Entitites.Messages.Message clonedMessage)
    {
        if (!cloneConfiguration.CloneMessageNumbers)
        {
            clonedMessage.GlobalNumber = null;
            clonedMessage.LocalNumber = null;
        }
    }

    private async Task<List<DomainModel.Entitites.Messages.Message>> GetMessagesEntitesToClone(ClonedEntityDto clonedEntityDto)
    {
        // The four include paths are required: the cloning loop reads Sender, Receiver and both
        // history collections, and iterates the histories without null checks.
        return await messageRepository.GetMany(m => m.MissionId == clonedEntityDto.ClonedMission.SourceId, includePropertyPaths: new string[] { "Sender", "Receiver", "MessageHistory", "MessageMarkerHistory" }).ToListAsync();
    }

    private async Task<List<MessageNumber>> GetMessageNumbersEntitesToClone(ClonedEntityDto clonedEntityDto)
    {
        return await messageNumberRepository.GetMany(m => m.MissionId == clonedEntityDto.ClonedMission.SourceId).ToListAsync();
    }
}
