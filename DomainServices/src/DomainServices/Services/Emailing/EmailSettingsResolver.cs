/*
 * Picks the email settings for an outgoing message. A message with a creator department station ID
 * gets that department's settings or the default ones, and a message without one gets the general
 * settings from the email service.
 */
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Administration.EmailDetails;
using DomainServices.Interfaces.Emailing;
using DomainServices.Services.Administration.EmailDetails;
using System.Threading.Tasks;

namespace DomainServices.Services.Emailing;

public class EmailSettingsResolver : IEmailSettingsResolver
{
    private readonly IEmailService emailService;

    public EmailSettingsResolver(IEmailService emailService)
        => this.emailService = emailService;

    public async Task<EmailSettingsProvider> GetSettingsAsync(MessageToSendViaEmailContract message)
    {
        var provider = message.CreatorDepartmentStationId.HasValue
            ? await emailService.GetEmailSettingsForDepartmentOrDefaultAsync(message.CreatorDepartmentStationId.Value)
            : await emailService.GetEmailSettingsAsync();

        return provider;
    }
}
