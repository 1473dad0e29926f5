/*
 * Runs the event publisher in short cycles, with no primary-node or role check. Each call sets a
 * static working flag, publishes events if the Rabbit connection is ready, then pauses two
 * seconds. Errors are logged and still followed by the pause. The flag is cleared in finally and
 * on stop.
 */
namespace Services.HostedServices;

using System;
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Services.HostedService;
using Microsoft.Extensions.DependencyInjection;

public class EventPublisherHostedService(IHostedServiceSiteClaimsProvider claimsProvider, ILogger logger, IServiceProvider serviceProvider) : BaseSynchronizationHostedService(claimsProvider, logger, serviceProvider)
{
    /// <summary>
    /// This flag is static, so all instances share it. IsHostedServiceWorking reads it.
    /// </summary>
    private static bool EventPublisherHostedServiceWorkingStatus;

    public override bool IsHostedServiceWorking()
    {
        return EventPublisherHostedServiceWorkingStatus;
    }

    public override async Task StartSynchronizationHostedServiceAction(IServiceScope scope)
    {
        var synchronizationSettingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();
        var synchronizationRabbitProvider = scope.ServiceProvider.GetRequiredService<ISynchronizationRabbitProvider>();

        EventPublisherHostedServiceWorkingStatus = true;
        var eventPublisherService =
            scope.ServiceProvider.GetRequiredService<IEventPublisherService>();
        try
        {
            if (synchronizationRabbitProvider.IsRabbitConnectionReadyToUse()) await eventPublisherService.Run();
            // The 2 s pause runs whether or not publishing happened, so an unready connection
            // still spaces out the attempts.
            await Task.Delay(TimeSpan.FromMilliseconds(2000));
        }
        catch (Exception e)
        {
            // The error is logged and swallowed. The same pause follows so that a repeating
            // failure does not spin.
            logger.Error(e, "EventPublisherHostedService: an error occurred while publishing events.");
            await Task.Delay(TimeSpan.FromMilliseconds(2000));
        }
        finally
        {
            EventPublisherHostedServiceWorkingStatus = false;
        }
    }

    public override Task StopSynchronizationHostedServiceAction()
    {
        EventPublisherHostedServiceWorkingStatus = false;
        return Task.CompletedTask;
    }
}
