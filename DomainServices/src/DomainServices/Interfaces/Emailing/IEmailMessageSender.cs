/*
 * Async sending of a message contract with settings that the caller supplies.
 */
using DomainServices.Contracts.Messages;
using DomainServices.Services.Administration.EmailDetails;

namespace DomainServices.Interfaces.Emailing
{
    public interface IEmailMessageSender
    {
        Task Send(MessageToSendViaEmailContract message, EmailSettingsProvider settings);
    }
}
