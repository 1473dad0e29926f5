/*
 * Periodic agent, timed by the UserSessionAgent interval setting, that removes expired user
 * sessions and then expired mobile roles through an IUserSessionManager resolved from the provider
 * it is given.
 */
using DomainServices.Security.Sessions;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using DomainServices.Interfaces.HostedService;

namespace Services.HostedServices;

public class UserSessionHostedService : BaseAgent
{
    public UserSessionHostedService(IHostedServiceSiteClaimsProvider claimsProvider, IServiceProvider serviceProvider, IConfiguration configuration, Common.Logging.ILogger logger) : base(claimsProvider, serviceProvider, configuration, logger)
    {
    }

   

    protected override string ExecutionIntervalKey => "Jobs:UserSessionAgent:ExecutionIntervalInMilliseconds";

    protected override async Task Run(IServiceProvider sp, Guid siteId)
    {
        // Errors are logged and not rethrown, and if session removal throws, mobile role removal
        // is skipped for that run.
        try
        {
            var userSessionManager = sp.GetRequiredService<IUserSessionManager>();
            await userSessionManager.RemoveExpiredUserSessions();
           await userSessionManager.RemoveExpiredMobileRoles();
        }
        catch (Exception ex)
        {
            logger.Error(ex, "UserSessionManager: an error occurred while running the cycle.");
        }
    }
}
