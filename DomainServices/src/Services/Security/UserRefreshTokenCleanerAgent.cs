/*
 * Deletes expired user refresh tokens as an agent job whose execution interval is looked up by a
 * configuration key. On each run it resolves the token service from the service provider it is
 * given and awaits the deletion.
 */
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Security;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using Common.Logging;
using System;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;

namespace Services.Security;

public class UserRefreshTokenCleanerAgent : BaseAgent
{
    public UserRefreshTokenCleanerAgent(IHostedServiceSiteClaimsProvider claimsProvider, IServiceProvider serviceProvider, IConfiguration configuration, ILogger logger) 
        : base(claimsProvider, serviceProvider, configuration, logger)
    {
    }

    /// <summary>
    /// Colons nest configuration sections, so this key points to ExecutionIntervalInMilliseconds
    /// under the Jobs section, then the UserRefreshTokenCleanerAgent section.
    /// </summary>
    protected override string ExecutionIntervalKey => "Jobs:UserRefreshTokenCleanerAgent:ExecutionIntervalInMilliseconds";

    protected override async Task Run(IServiceProvider serviceProvider, Guid siteId)
    {
        // The service comes from the provider passed to Run rather than from the constructor, so
        // it belongs to whatever scope the caller supplies; GetRequiredService throws if no
        // implementation is registered.
        var userRefreshTokenService = serviceProvider.GetRequiredService<IUserRefreshTokenService>();
        await userRefreshTokenService.DeleteExpiredTokens();
    }
}
