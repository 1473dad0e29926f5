/*
 * Builds the flag-update contract announcing that one message is a press release, during message
 * synchronization. The query matches only a message with this id whose IsPressRelease is set. No
 * match returns null before the context from the provider is fetched, so nothing is recorded. On a
 * match it registers one modification entry for the message, with its DateModified, site and
 * mission, and then returns the contract.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Synchronization.Messages.Creators
{
    internal class PressReleaseMessageFlagUpdateContractCreator : IPressReleaseMessageFlagUpdateContractCreator
    {
        private readonly IRepository<Message> messageRepository;
        private readonly IRepository<MessageHistory> messageHistoryRepository;
        private readonly IRepository<MessageReceiver> messageReceiverRepository;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        public PressReleaseMessageFlagUpdateContractCreator(IRepository<Message> messageRepository, IRepository<MessageHistory> messageHistoryRepository, IRepository<MessageReceiver> messageReceiverRepository, IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
        {
            this.messageRepository = messageRepository;
            this.messageHistoryRepository = messageHistoryRepository;
            this.messageReceiverRepository = messageReceiverRepository;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        }

        public async Task<MessageFlagUpdateContract> Create(Guid messageId)
        {
            var message = await messageRepository.GetMany(x => x.Id == messageId && x.IsPressRelease).FirstOrDefaultAsync();
            if (message == null) return null;

            var context = messageSynchronizationContextProvider.GetContext(true);

            context.AddModificationInformation(message.Id, message.DateModified, typeof(Message), message.SiteId, message.MissionId);

            // FlagValue is fixed at true and UpdateForMessageGroup at false, so only this one
            // message is reported. The contract has the same shape as the news and
            // situation-report creators, so the flag type is implied by which creator was used.
            return new MessageFlagUpdateContract
            {
                MessageId = messageId,
                FlagValue = true,
                UpdateForMessageGroup = false
            };
        }
    }
}
