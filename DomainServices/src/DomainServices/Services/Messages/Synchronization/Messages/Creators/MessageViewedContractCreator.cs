/*
 * Builds the viewed contract for one message during message synchronization. The message qualifies
 * only when its view status includes the ViewedByReceiver flag; otherwise null is returned before
 * the context from the provider is touched. For a qualifying message it records a modification
 * entry for the message and a history-creation entry for the earliest history row marking a
 * role-bound receiver view. The contract reports that row's role.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Synchronization.Messages.Creators
{
    internal class MessageViewedContractCreator : IMessageViewedContractCreator
    {
        private readonly IRepository<Message> messageRepository;
        private readonly IRepository<MessageHistory> messageHistoryRepository;
        private readonly IRepository<MessageReceiver> messageReceiverRepository;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        public MessageViewedContractCreator(IRepository<Message> messageRepository, IRepository<MessageHistory> messageHistoryRepository, IRepository<MessageReceiver> messageReceiverRepository, IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
        {
            this.messageRepository = messageRepository;
            this.messageHistoryRepository = messageHistoryRepository;
            this.messageReceiverRepository = messageReceiverRepository;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        }

        public async Task<MessageViewedContract> Create(Guid messageId)
        {
            // HasFlag tests a single bit, so a status that combines ViewedByReceiver with other
            // flags still qualifies.
            var message = await messageRepository.GetMany(x => x.Id == messageId && x.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByReceiver)).FirstOrDefaultAsync();
            if (message == null) return null;

            var context = messageSynchronizationContextProvider.GetContext(true);
            context.AddModificationInformation(message.Id, message.DateModified, typeof(Message), message.SiteId, message.MissionId);

            // Unlike the message check, this filter needs the status to equal ViewedByReceiver
            // exactly and a role to be set, and ascending DateCreated picks the first such view.
            var messageHistory = await messageHistoryRepository.GetMany(x => 
                    x.MessageId == messageId && 
                    x.RoleId.HasValue && 
                    x.ViewStatus == MessageViewStatusEnum.ViewedByReceiver
                ).OrderBy(x => x.DateCreated).FirstOrDefaultAsync();
            context.AddMessageHistoryCreationInformation(messageHistory.Id, messageHistory.RoleId, messageHistory.DateCreated, messageHistory.SiteId, message.MissionId);


            // The history filter requires RoleId.HasValue, so reading Value here gets a role that
            // is set.
            return new MessageViewedContract
            {
                MessageId = messageId,
                RoleId = messageHistory.RoleId.Value
            };
        }
    }
}
