/*
 * Async building of a MimeMessage from the sender, the receiver and a message contract.
 */
using DomainServices.Contracts.Messages;
using MimeKit;

namespace DomainServices.Interfaces.Emailing
{
    public interface IMailMessageCreator
    {
        Task<MimeMessage> Create(string senderAddress, string senderIdentification, string receiverAddress, MessageToSendViaEmailContract message);
    }
}
