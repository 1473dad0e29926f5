/*
 * Reads the queue list, a single queue, queue rates and the overall synchronization system state.
 * Each call takes an optional cancellation token.
 */
using DomainServices.Contracts.Administration.SynchronizationConfiguration;
using Services.Synchronization.RabbitMqManagement;

namespace DomainServices.Interfaces.Synchronization.RabbitMqManagement;

public interface IRabbitMqManagementService
{
    /// <summary>
    /// The list is returned read-only.
    /// </summary>
    Task<IReadOnlyList<QueueInfo>> GetQueuesAsync(CancellationToken ct = default);
    Task<QueueInfo> GetQueueAsync(string queueName, CancellationToken ct = default);
    Task<QueueRates> GetQueueRatesAsync(string queueName, CancellationToken ct = default);
    Task<SynchronizationSystemStateContract> GetSystemState(CancellationToken ct = default);
}
