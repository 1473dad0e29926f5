/*
 * Sends a message via Exchange for an email address using OAuth settings and returns success as a
 * bool.
 */
using MiviZo.Services.Mail.Exchange;
using DomainServices.Contracts.Messages;

namespace DomainServices.Services.Emailing;

public interface IEmailSenderExchange
{
    Task<bool> Send(EwsOAuthSettings settings, string emailAddress, MessageToSendViaEmailContract message);
}
