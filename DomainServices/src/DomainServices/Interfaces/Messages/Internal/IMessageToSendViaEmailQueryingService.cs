/*
 * Contract that asynchronously returns a list of MessageToSendViaEmailContract items and takes no
 * arguments.
 */
using DomainServices.Contracts.Messages;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageToSendViaEmailQueryingService
    {
        Task<List<MessageToSendViaEmailContract>> GetMessagesToSendViaEmail();
    }
}
