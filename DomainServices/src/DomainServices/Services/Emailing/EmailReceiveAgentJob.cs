/*
 * Receives incoming mail for every site claim when the license enables email. Each claim gets its
 * own scope and impersonation. Every configured email provider for that site is then handed to the
 * mail server receiver or the Exchange receiver, based on its configuration type. The receivers
 * log their own errors. An unsupported type throws, and only Run's outer handler catches it.
 */
using System;
using System.Threading.Tasks;
using Common.Exceptions;
using Common.Logging;
using DomainModel.Security;
using DomainServices.Interfaces.Administration.EmailDetails;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Services.Administration.EmailDetails;
using Licensing;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Services.Emailing;

public class EmailReceiveAgentJob : IEmailReceiveAgentJob
{
    private readonly IServiceProvider _serviceProvider;
    private readonly IHostedServiceSiteClaimsProvider _claimsProvider;
    private readonly ILogger _logger;
    private readonly ILicenseManager _licenseManager;

    public EmailReceiveAgentJob(
        IServiceProvider serviceProvider,
        IHostedServiceSiteClaimsProvider claimsProvider,
        IEmailService emailService,
        ILogger logger,
        ILicenseManager licenseManager
    )
    {
        _serviceProvider = serviceProvider;
        _claimsProvider = claimsProvider;
        _logger = logger;
        _licenseManager = licenseManager;
    }

    public async Task Run()
    {
        try
        {
            // The license check reuses the same rule as the send job: a missing, invalid or
            // email-disabled license skips the whole run.
            if (!await IsEnabledInLicense()) return;

            var claims = await _claimsProvider.Get();

            foreach (var claim in claims)
            {
                using var scope = _serviceProvider.CreateScope();

                var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();

                // The services are resolved after the impersonation starts, within the same scope.
                // Both are disposed at the end of each claim's iteration.
                using var _ = securityContextProvider.Impersonate(claim);

                var emailService = scope.ServiceProvider.GetRequiredService<IEmailService>();
                var mailReceiver = scope.ServiceProvider.GetRequiredService<IEmailAgentMailServer>();
                var exchangeReceiver = scope.ServiceProvider.GetRequiredService<IEmailAgentExchange>();

                // Every provider is processed, not only those with valid settings. The mail server
                // receiver checks inbox validity itself, while the Exchange path does not.
                var mailboxes = emailService.GetAllEmailProviders();

                foreach (var mailbox in mailboxes)
                {
                    // The department id passed is the mailbox's own, so mail received from each
                    // mailbox is tied to that mailbox's department.
                    await ReceiveAsync(mailbox, mailReceiver, exchangeReceiver, mailbox.DepartmentId);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
    }

    /// <summary>
    /// The settings are selected per provider. Receive is called directly, so this method does not
    /// run the send step of RunCycle.
    /// </summary>
    private async Task ReceiveAsync(EmailSettingsProvider provider, IEmailAgentMailServer mailReceiver, IEmailAgentExchange exchangeReceiver, Guid? departmentId)
    {
        switch (provider.EmailConfigurationType)
        {
            case Enums.EEmailConfigurationType.MailServer:
                await mailReceiver.Receive(provider.GetMailServerInboxSettings(), departmentId);
                break;

            case Enums.EEmailConfigurationType.ExchangeOAuth:
                await exchangeReceiver.Receive(provider.GetExchangeSettings(), provider.EmailAddress, departmentId);
                break;

            default:
                // This exception is not caught per mailbox. It ends the pass for all later
                // mailboxes and sites, and Run's handler logs it.
                throw new NotSupportedException($"Email configuration type '{provider.EmailConfigurationType}' is not supported.");
        }
    }

    /// <summary>
    /// Returns true only for a present, valid license with the email feature. The exception is
    /// built just to supply the log message.
    /// </summary>
    private async Task<bool> IsEnabledInLicense()
    {
        var license = await _licenseManager.GetLicense();

        if (license?.IsValid ?? false)
        {
            if (license.Features.Email) return true;
        }

        var errorDetails = new LicenseFeatureIsDisabledException("Email");

        _logger.Info($"EmailAgent job has not been executed. {errorDetails.Message}");

        return false;
    }
}
