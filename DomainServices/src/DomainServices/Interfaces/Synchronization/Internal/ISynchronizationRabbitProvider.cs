/*
 * Wraps a RabbitMQ connection. It covers connection setup and status flags, queue and exchange
 * declaration, binding by routing key or by headers, message counts, control of consuming, and
 * publishing. Each publish call returns a bool. The ready-to-use flag can be set from outside
 * through SetIsRabbitConnectionReadyToUse.
 */
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Dto.Synchronization;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationRabbitProvider
{
    /// <summary>
    /// forceCloseConnection defaults to false, so a plain call does not ask to close an existing
    /// connection.
    /// </summary>
    Task InitializeConnection(bool forceCloseConnection = false);
    Task CreateQueue(string name);
    /// <summary>
    /// When numberOfMessages is omitted, the limit is 250.
    /// </summary>
    Task CreateLimitedQueue(string name, int numberOfMessages = 250);
    Task CreateSingelConsumerLimitedQueue(string name, int numberOfMessages = 250);
    /// <summary>
    /// BindQueue and UnbindQueue work by exchange name. The header-based variants are at the end of
    /// this interface.
    /// </summary>
    Task BindQueue(string name, string exchangeName);
    Task UnbindQueue(string name, string exchangeName);
    Task DeleteQueue(string name);
    /// <summary>
    /// Separate declarations for auto-delete and non-auto-delete exchanges, and for header
    /// exchanges.
    /// </summary>
    Task CreateNonAutoDeleteExchange(string name);
    Task CreateNonAutoDeleteHeaderExchange(string name);
    Task CreateExchange(string name);
    Task DeleteExchange(string name);
    Task<bool> CheckIfQueueIsEmpty(string name);
    Task<int> GetNumberOfMessagesOnQueue(string name);
    /// <summary>
    /// Synchronous, unlike DisableConsumingOnQueue, which returns a Task.
    /// </summary>
    void ConsumeFromQueue(string name);
    Task DisableConsumingOnQueue(string name);
    /// <summary>
    /// The generic form wraps a reference-type payload in QueueMessage. PublishBaseMessage takes a
    /// raw string body.
    /// </summary>
    Task<bool> PublishMessage<T>(string exchangeName, string routingKey, QueueMessage<T> message, List<string> headers) where T : class;
    Task<bool> PublishBaseMessage(string exchangeName, string routingKey, string message, List<string> headers);
    void DeleteConnection();
    /// <summary>
    /// Three separate status checks: available, connecting and ready to use. Only the ready-to-use
    /// state has a setter.
    /// </summary>
    bool IsRabbitConnectionAvailable();
    bool IsRabbitConnecting();
    bool IsRabbitConnectionReadyToUse();
    void SetIsRabbitConnectionReadyToUse(bool isRabbitConnectionReadyToUse);
    bool ShouldConnectionResetted();
    Task<bool> ValidateConnectionToRabbit(QueueBrokerConnectionSettings rabbitQueueSettings, bool ignoreExistingConnection);
    /// <summary>
    /// The header list is used for binding in place of a routing key, and the unbind call takes the
    /// same list.
    /// </summary>
    Task BindQueueToHeaderExchange(string queueName, string exchangeName, List<string> headers);
    Task UnbindQueueFromHeaderExchangeAsync(string queueName, string exchangeName, List<string> headers);
}
