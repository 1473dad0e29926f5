/*
 * Builds the flag-update contract announcing that one message is a situation report, during
 * message synchronization. It loads the message by id only when IsSituationReport is set, and
 * otherwise returns null without touching the synchronization context. For a matching message it
 * adds one modification entry to the context from the provider, carrying the message's id,
 * DateModified, type, site and mission, and then returns the contract.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Synchronization.Messages.Creators
{
    internal class SituationReportMessageFlagUpdateContractCreator : ISituationReportMessageFlagUpdateContractCreator
    {
        private readonly IRepository<Message> messageRepository;
        private readonly IRepository<MessageHistory> messageHistoryRepository;
        private readonly IRepository<MessageReceiver> messageReceiverRepository;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        public SituationReportMessageFlagUpdateContractCreator(IRepository<Message> messageRepository, IRepository<MessageHistory> messageHistoryRepository, IRepository<MessageReceiver> messageReceiverRepository, IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
        {
            this.messageRepository = messageRepository;
            this.messageHistoryRepository = messageHistoryRepository;
            this.messageReceiverRepository = messageReceiverRepository;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        }

        public async Task<MessageFlagUpdateContract> Create(Guid messageId)
        {
            var message = await messageRepository.GetMany(x => x.Id == messageId && x.IsSituationReport).FirstOrDefaultAsync();
            if (message == null) return null;

            var context = messageSynchronizationContextProvider.GetContext(true);

            context.AddModificationInformation(message.Id, message.DateModified, typeof(Message), message.SiteId, message.MissionId);

            // These are the same fixed values as in the news and press-release creators: the flag
            // is set and the message group is not included. The flag type is implied by which
            // creator was called.
            return new MessageFlagUpdateContract
            {
                MessageId = messageId,
                FlagValue = true,
                UpdateForMessageGroup = false
            };
        }
    }
}
