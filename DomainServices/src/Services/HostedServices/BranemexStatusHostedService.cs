/*
 * Pushes the Branemex status to the client on a timed cycle. Each run resolves the settings
 * service from the provider it is given, calls the push once, and logs a failed result or
 * exception instead of letting it escape.
 */
namespace Services.HostedServices;

using System;
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Interfaces.Administration.SiteSettings;
using DomainServices.Interfaces.HostedService;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

public class BranemexStatusHostedService : BaseAgent
{
    /// <summary>
    /// The default run interval, 60000 ms, is one minute.
    /// </summary>
    private const int DefaultExecutionIntervalInMilliseconds = 60000;

    public BranemexStatusHostedService(
        IHostedServiceSiteClaimsProvider claimsProvider,
        IServiceProvider serviceProvider,
        IConfiguration configuration,
        ILogger logger) : base(claimsProvider, serviceProvider, configuration, logger)
    {
    }

    protected override int GetDefaultExecutionIntervalInMilliseconds() => DefaultExecutionIntervalInMilliseconds;

    protected override string ExecutionIntervalKey => "Jobs:BranemexStatus:ExecutionIntervalInMilliseconds";

    /// <summary>
    /// siteId is not used. The service comes from sp, so it is resolved from whatever provider the
    /// caller passes for this run.
    /// </summary>
    protected override async Task Run(IServiceProvider sp, Guid siteId)
    {
        try
        {
            var branemexSettingsService = sp.GetRequiredService<IBranemexSettingsService>();

            var res = await branemexSettingsService.PushBranemexStatusToClient();
            // A failed result is only logged with its message, so the cycle ends normally either
            // way.
            if (!res.Success)
            {
                logger.Error("BranemexStatusHostedService: an error occurred while pushing the status to the client. " + res.Message);
            }
        }
        catch (Exception e)
        {
            // Catching every exception keeps a failure in one cycle from propagating out of Run.
            logger.Error(e, "BranemexStatusHostedService: an error occurred while running the cycle.");
        }
    }
}
