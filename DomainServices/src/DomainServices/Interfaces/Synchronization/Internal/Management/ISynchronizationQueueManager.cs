/*
 * Queue management facade that takes an IEventConsumerStrategy through SetConsumerStrategy. It
 * largely repeats the queue and exchange operations of ISynchronizationRabbitProvider. It adds
 * subscribing by queue name, initial temporary queues per mission, a no-wait delete and a channel
 * check.
 */
using DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies;

namespace DomainServices.Interfaces.Synchronization.Internal.Management;

public interface ISynchronizationQueueManager
{
    /// <summary>
    /// Synchronous setter; the strategy supplies the consuming function.
    /// </summary>
    void SetConsumerStrategy(IEventConsumerStrategy eventConsumerStrategy);

    Task SubscribeQueue(string queueName);

    Task UnSubscribeQueue(string queueName);

    Task BindQueue(string queueName, string exchangeName);

    Task BindQueueToHeaderExchange(string queueName, string exchangeName, List<string> headers);

    Task UnbindQueueFromHeaderExchange(string queueName, string exchangeName, List<string> headers);

    Task DisableConsumingOnQueue(string queueName);

    /// <summary>
    /// Create and process take only a mission id; no queue name is passed in.
    /// </summary>
    Task CreateInitialTemporaryQueue(Guid missionId);

    Task ProcessInitialTemporaryQueue(Guid missionId);

    Task<bool> CheckIfQueueIsEmpty(string queueName);

    Task<int> GetNumberOfMessagesOnQueue(string queueName);

    Task CreateQueue(string name);

    Task CreateExchange(string name);

    Task CreateNonAutoDeleteExchange(string name);

    Task CreateNonAutoDeleteHeaderExchange(string name);

    /// <summary>
    /// The limit defaults to 250, as on the provider.
    /// </summary>
    Task CreateLimitedQueue(string name, int numberOfMessages = 250);

    Task UnbindQueue(string name, string exchangeToUnbind);

    Task DeleteQueue(string name);

    /// <summary>
    /// The provider has no matching no-wait call.
    /// </summary>
    Task DeleteQueueNoWait(string name);

    Task DeleteExchange(string name);
    /// <summary>
    /// Async availability check, unlike the provider's synchronous connection flags.
    /// </summary>
    Task<bool> IsChannelAvailable();
}
