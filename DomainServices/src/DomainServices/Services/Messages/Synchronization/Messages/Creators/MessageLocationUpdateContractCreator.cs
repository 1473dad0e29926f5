/*
 * Builds the location-update contract for one message during message synchronization. The message
 * is loaded only when it has both map coordinates, and otherwise null is returned. Only after that
 * are entries added to the context from the provider: a modification entry for the message and a
 * creation entry for its newest marker-history row. The contract itself carries just the message
 * id, address and coordinates.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Synchronization.Messages.Creators
{
    internal class MessageLocationUpdateContractCreator : IMessageLocationUpdateContractCreator
    {
        private readonly IRepository<Message> messageRepository;
        private readonly IRepository<MessageMarkerHistory> messageMarkerHistoryRepository;
        private readonly IRepository<MessageReceiver> messageReceiverRepository;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        public MessageLocationUpdateContractCreator(IRepository<Message> messageRepository, IRepository<MessageMarkerHistory> messageMarkerHistoryRepository, IRepository<MessageReceiver> messageReceiverRepository, IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
        {
            this.messageRepository = messageRepository;
            this.messageMarkerHistoryRepository = messageMarkerHistoryRepository;
            this.messageReceiverRepository = messageReceiverRepository;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        }

        public async Task<MessageLocationUpdateContract> Create(Guid messageId)
        {
            // Both latitude and longitude must be present, so a message with only one coordinate
            // is treated the same as a missing message.
            var message = await messageRepository.GetMany(x => x.Id == messageId && x.MapLatitude.HasValue && x.MapLongitude.HasValue)
                .FirstOrDefaultAsync();
            // Returning here, before the context is fetched, means no synchronization entries are
            // recorded for a message without a location.
            if (message == null) return null;

            var context = messageSynchronizationContextProvider.GetContext(true);
            context.AddModificationInformation(message.Id, message.DateModified, typeof(Message), message.SiteId, message.MissionId);

            // Sorting newest first makes the creation entry name the latest marker change, and its
            // mission id is taken from the message rather than the history row.
            var messageMarkerHistory = await messageMarkerHistoryRepository.GetMany(x => x.MessageId == messageId).OrderByDescending(x => x.DateCreated).FirstOrDefaultAsync();
            context.AddCreationInformation(messageMarkerHistory.Id, messageMarkerHistory.DateCreated, typeof(MessageMarkerHistory), messageMarkerHistory.SiteId, message.MissionId);

            return new MessageLocationUpdateContract
            {
                MessageId = messageId,
                MapAddress = message.MapAddress,
                Latitude = message.MapLatitude,
                Longitude = message.MapLongitude
            };
        }
    }
}
