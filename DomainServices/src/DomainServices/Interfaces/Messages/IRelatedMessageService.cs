using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages.Querying;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages
{
    /// <summary>
    /// Service for processing realted messages.
    /// </summary>
    public interface IRelatedMessageService
    {
        /// <summary>
        /// Creates relations between a message and a list of other messages. 
        /// </summary>        
        /// <param name="messageId">Id of the message for which we want to add relations</param>
        /// <param name="idsOfOtherMessages">Ids of messages that will be related to the given message</param>        
        Task AddRelations(Guid messageId, IEnumerable<Guid> idsOfOtherMessages);

        /// <summary>
        /// Gets the messages related to the one in the request contract.
        /// </summary>
        Task<IList<RelatedMessageContract>> GetRelatedMessages(GetRelatedMessagesContract getRelatedMessagesContract);

        /// <summary>
        /// For the list of messages, gets related messages based on the <see cref="MessageRelation"/> with status sent or received.
        /// </summary>
        Task<List<MessageDto>> GetRelatedMessagesForMessageListAsync(List<MessageDto> messages);

        /// <summary>
        /// For the list of messages, gets related messages based on the <see cref="MessageRelation"/> with status sent or received.
        /// </summary>
        Task<List<OverviewMessageContract>> GetRelatedMessagesForMessageContractListAsync(List<OverviewMessageContract> messages);
    }
}
