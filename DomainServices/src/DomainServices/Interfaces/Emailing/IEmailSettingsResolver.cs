/*
 * Async resolution of email settings for a given outgoing message contract.
 */
using DomainServices.Contracts.Messages;
using DomainServices.Services.Administration.EmailDetails;

namespace DomainServices.Interfaces.Emailing;

public interface IEmailSettingsResolver
{
    Task<EmailSettingsProvider> GetSettingsAsync(MessageToSendViaEmailContract message);
}
