/*
 * Reports the Branemex connection status as a health result. It impersonates the first non-admin
 * site's claims inside a fresh DI scope and reads the status through IBranemexSettingsService. Ok
 * maps to Healthy, Warning to Degraded and anything else to Unhealthy. A status not updated within
 * BranemexStatusStaleAfterMinutes is downgraded to Error. The raw status, time and update date are
 * attached as result data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common;
using static Common.Consts;
using Common.Enums;
using Common.Exceptions;
using Common.Logging;
using Common.Security;
using DomainModel.Security;
using DomainServices.Exceptions;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using DomainServices.Interfaces.Administration;
using DomainServices.Interfaces.Administration.SiteSettings;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Settings;
using DomainServices.Security.Sessions;
using DomainServices.Settings;
using DomainServices.Settings.Sites.Types;
using MediatR;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.Health {
    public class BranemexHealthCheck : IHealthCheck {
        private readonly IHostedServiceSiteClaimsProvider siteClaimsProvider;
        private readonly IServiceProvider _provider;

        /// <summary>
        /// Age in minutes after which the stored status counts as stale, whatever its value.
        /// </summary>
        public const int BranemexStatusStaleAfterMinutes = 2;
        public BranemexHealthCheck(IHostedServiceSiteClaimsProvider siteClaimsProvider, IServiceProvider provider) {
            this.siteClaimsProvider = siteClaimsProvider;
            this._provider = provider;
        }

        public async Task<HealthCheckResult> CheckHealthAsync(HealthCheckContext context, CancellationToken cancellationToken = default) {
            var claim = await this.GetSingleSiteClaims();

            // Scoped services are resolved from a scope created for each check and disposed when
            // the method ends. The impersonation is declared after the scope, so it is disposed
            // first.
            using var scope = _provider.CreateScope();

            var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();
            var messageOperationContext = scope.ServiceProvider.GetService<IMessageOperationContext>();

            using var _ = securityContextProvider.Impersonate(claim, messageOperationContext);

            var branemexSettingsService = scope.ServiceProvider.GetRequiredService<IBranemexSettingsService>();
            var status = await branemexSettingsService.GetBranemexStatus();

            // Built before the staleness override, so the data reports the stored status even when
            // the result is forced to Unhealthy.
            var data = new Dictionary<string, object> {
                {"status", (int)status.BranemexStatusEnum},
                {"description", status.BranemexStatusEnum.ToString("F")},
                {"time", status.Time},
                {"updated", status.UpdateDate},
            };
            var description = status.BranemexStatusEnum switch {
                BranemexStatusEnum.Ok => "branemex is connected",
                BranemexStatusEnum.Warning => "branemex is connected with warnings",
                _ => "branemex is not connected or has errors"
            };

            // Compared against UtcNow, so UpdateDate is treated as UTC. Example: a status updated
            // at minute 0 and checked at minute 3 gives minute 2 < minute 3. The status then
            // becomes Error, the result is Unhealthy, and "(stale)" is appended to the
            // description.
            if (status.UpdateDate.AddMinutes(BranemexStatusStaleAfterMinutes) < DateTime.UtcNow) {
                description += " (stale)";
                status.BranemexStatusEnum = BranemexStatusEnum.Error;
            }

            return status.BranemexStatusEnum switch {
                BranemexStatusEnum.Ok => HealthCheckResult.Healthy(description, data),
                BranemexStatusEnum.Warning => HealthCheckResult.Degraded(description, null, data),
                BranemexStatusEnum.Error => HealthCheckResult.Unhealthy(description, null, data),
                _ => HealthCheckResult.Unhealthy(description, null, data)
            };
        }

        protected async Task<ClaimsWithSiteIdContract> GetSingleSiteClaims() {
            var siteClaims = await this.siteClaimsProvider.Get();
            // Any site other than the admin site qualifies, taken in the provider's order. With no
            // such site the result is null.
            return siteClaims.FirstOrDefault(x => x.SiteId != SitesIds.AdminSiteId);
        }
    }
}
