/*
 * Builds the flag-update contract announcing that one message is a news message, during message
 * synchronization. A message that does not exist or is not flagged as news yields null, and in
 * that case nothing is added to the context from the provider. For a news message, one
 * modification entry stamped with the message's DateModified, site and mission is registered
 * before the contract is returned.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Synchronization.Messages.Creators
{
    internal class NewsMessageFlagUpdateContractCreator : INewsMessageFlagUpdateContractCreator
    {
        private readonly IRepository<Message> messageRepository;
        private readonly IRepository<MessageHistory> messageHistoryRepository;
        private readonly IRepository<MessageReceiver> messageReceiverRepository;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        public NewsMessageFlagUpdateContractCreator(IRepository<Message> messageRepository, IRepository<MessageHistory> messageHistoryRepository, IRepository<MessageReceiver> messageReceiverRepository, IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
        {
            this.messageRepository = messageRepository;
            this.messageHistoryRepository = messageHistoryRepository;
            this.messageReceiverRepository = messageReceiverRepository;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        }

        public async Task<MessageFlagUpdateContract> Create(Guid messageId)
        {
            var message = await messageRepository.GetMany(x => x.Id == messageId && x.IsNewsMessage).FirstOrDefaultAsync();
            if (message == null) return null;

            var context = messageSynchronizationContextProvider.GetContext(true);

            context.AddModificationInformation(message.Id, message.DateModified, typeof(Message), message.SiteId, message.MissionId);

            // The flag is always sent as set and scoped to this message alone, not its message
            // group. The contract names no flag type, so which flag it means depends on which
            // creator produced it.
            return new MessageFlagUpdateContract
            {
                MessageId = messageId,
                FlagValue = true,
                UpdateForMessageGroup = false
            };
        }
    }
}
