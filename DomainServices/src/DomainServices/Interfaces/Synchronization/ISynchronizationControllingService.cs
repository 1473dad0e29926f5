/*
 * Three task-returning calls that start, stop and restart the synchronization hosted services.
 */
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Synchronization;

public interface ISynchronizationControllingService
{
    Task RestartSynchronizationHostedServicesAsync();

    Task StartSynchronizationHostedServicesAsync();

    Task StopSynchronizationHostedServicesAsync();
}
