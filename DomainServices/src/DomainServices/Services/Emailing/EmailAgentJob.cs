/*
 * Sends queued messages for every site claim, provided the license enables the email feature. For
 * each claim it creates a fresh dependency injection scope and impersonates that claim. It skips
 * sites without email settings, then queries the pending messages. For each message it resolves
 * the settings and passes the message and settings to IEmailMessageSender, which records the
 * outcome. Any exception ends the whole pass and is only logged.
 */
using System;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Security;
using System.Threading.Tasks;
using Common;
using Common.Exceptions;
using Common.Logging;
using DomainModel.Security;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Administration.EmailDetails;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Services.Administration.EmailDetails;
using Licensing;
using Microsoft.Extensions.DependencyInjection;
using MimeKit;

namespace DomainServices.Services.Emailing
{
    public class EmailAgentJob : IEmailAgentJob
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly IHostedServiceSiteClaimsProvider _claimsProvider;
        private readonly ILogger _logger;
        private readonly ILicenseManager _licenseManager;

        public EmailAgentJob(
            IServiceProvider serviceProvider,
            IHostedServiceSiteClaimsProvider claimsProvider,
            ILogger logger,
            IEmailService emailService,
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
                // The license is checked once per run, before any claims are read. When it fails,
                // Run returns without touching any site.
                if (!await IsEnabledInLicense()) return;

                var claims = await _claimsProvider.Get();

                foreach (var claim in claims)
                {
                    // Each claim gets its own scope, so scoped services such as the email service
                    // are not shared between sites.
                    using var scope = _serviceProvider.CreateScope();

                    var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();

                    var mailService = scope.ServiceProvider.GetRequiredService<IEmailService>();

                    // The impersonation must start before HasAnyEmailSettings and the queries, so
                    // they run under this claim. It is disposed at the end of each iteration,
                    // before the scope.
                    using var _ = securityContextProvider.Impersonate(claim);

                    if (!mailService.HasAnyEmailSettings()) continue;

                    var messageQuery = scope.ServiceProvider.GetRequiredService<IMessageToSendViaEmailQueryingService>();

                    var settingsResolver = scope.ServiceProvider.GetRequiredService<IEmailSettingsResolver>();
                    var messageSender = scope.ServiceProvider.GetRequiredService<IEmailMessageSender>();

                    var messages = await messageQuery.GetMessagesToSendViaEmail();

                    foreach (var message in messages)
                    {
                        // Settings are resolved per message. A null result skips only that message
                        // and leaves its status unchanged.
                        var settings = await settingsResolver.GetSettingsAsync(message);

                        if (settings == null) continue;

                        await messageSender.Send(message, settings);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns true only when the license is present, valid and has the email feature on. A
        /// null license counts as invalid. The exception object is created only for its message and
        /// is never thrown.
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
}
