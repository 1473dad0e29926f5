/*
 * Turns the favourite-for-role records of a message into flag update contracts, one per record,
 * each setting the flag to true for that record's role. For every record it also registers the
 * creation in the message synchronization context, tagged with the record's site and the message's
 * mission. When the message has no such records it returns null instead of an empty list and never
 * fetches a context.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Synchronization.Messages.Creators
{
    /// <summary>
    /// Vytvoření kontraktu s daty pro vytvoření záznamu oblíbené zprávy pro pozici mise.
    /// </summary>
    internal class FavouriteMessageFlagUpdateContractCreator : IFavouriteMessageFlagUpdateContractCreator
    {
        /// <summary>
        /// Read once, only to get the mission id of the message.
        /// </summary>
        private readonly IRepository<Message> messageRepository;
        /// <summary>
        /// Holds the records of roles that marked a message as favourite; every record for the
        /// message is loaded.
        /// </summary>
        private readonly IRepository<MessageFavouriteForRole> messageFavouriteForRoleRepository;
        /// <summary>
        /// Provides the context that collects creation information for each record.
        /// </summary>
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="messageRepository">Repository zpráv.</param>
        /// <param name="messageFavouriteForRoleRepository">Repository oblíbených zpráv pro pozice mise.</param>
        /// <param name="messageSynchronizationContextProvider">Provider kontextu synchronizace zpráv.</param>
        public FavouriteMessageFlagUpdateContractCreator(IRepository<Message> messageRepository, 
            IRepository<MessageFavouriteForRole> messageFavouriteForRoleRepository,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
        {
            this.messageRepository = messageRepository;
            this.messageFavouriteForRoleRepository = messageFavouriteForRoleRepository;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        }

        /// <inheritdoc />
        public async Task<List<MessageFlagUpdateContract>> Create(Guid messageId)
        {
            // Načtení potřebných dat.
            var message = await messageRepository.GetMany(x => x.Id == messageId).SingleOrDefaultAsync();

            // Načtení záznamů oblíbené zprávy pro pozice mise.
            var messagesFavouriteForRole = await messageFavouriteForRoleRepository.GetMany(x => x.MessageId == messageId)
                                                                                  .ToListAsync();
            // No records means nothing to send, and callers get null rather than an empty list, so
            // they must check for null.
            if (!messagesFavouriteForRole.Any())
            {
                return null;
            }

            // Fetched only once records are known to exist. Without an open shared scope, this is
            // a fresh context for this call.
            var context = messageSynchronizationContextProvider.GetContext();

            // Vytvoření kontraktu.
            var result = new List<MessageFlagUpdateContract>();
            foreach (var messageFavouriteForRole in messagesFavouriteForRole)
            {
                // Each record is registered under its own id, creation time, type, site and the
                // message's mission id. The message must have loaded whenever records exist.
                context.AddCreationInformation(messageFavouriteForRole.Id, messageFavouriteForRole.DateCreated, typeof(MessageFavouriteForRole), messageFavouriteForRole.SiteId, message.MissionId);

                // Only set flags are produced. For example, records for two roles give two
                // contracts with the same MessageId, each carrying its own RoleId.
                result.Add(new MessageFlagUpdateContract()
                {
                    MessageId = messageId,
                    RoleId = messageFavouriteForRole.RoleId,
                    FlagValue = true
                });
            }
            return result;
        }
    }
}
