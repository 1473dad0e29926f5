/*
 * Sends reminders for overdue CRM tasks on a timed cycle. Each run resolves the task service from
 * the provider it is given and calls it once.
 */
namespace Services.HostedServices;

using System;
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Mission;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

public class CRMTaskReminderNotificationHostedService : BaseAgent
{
    /// <summary>
    /// The default run interval, 60000 ms, is one minute.
    /// </summary>
    private const int DefaultExecutionIntervalInMilliseconds = 60000;

    public CRMTaskReminderNotificationHostedService(
        IHostedServiceSiteClaimsProvider claimsProvider,
        IServiceProvider serviceProvider,
        IConfiguration configuration,
        ILogger logger) : base(claimsProvider, serviceProvider, configuration, logger)
    {
    }

    protected override int GetDefaultExecutionIntervalInMilliseconds() => DefaultExecutionIntervalInMilliseconds;

    protected override string ExecutionIntervalKey => "Jobs:CRMTaskReminder:ExecutionIntervalInMilliseconds";

    /// <summary>
    /// siteId is not used. Nothing here catches exceptions, so any failure in the reminder call
    /// propagates out of Run.
    /// </summary>
    protected override async Task Run(IServiceProvider sp, Guid siteId)
    {
        ICrmTaskService crmService = sp.GetRequiredService<ICrmTaskService>();
        await crmService.SendReminderToOverdueCRMTasks();
    }
}
