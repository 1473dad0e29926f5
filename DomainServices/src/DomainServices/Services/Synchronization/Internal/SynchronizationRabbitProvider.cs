/*
 * Wraps a message-broker transport behind ISynchronizationRabbitProvider. The transport is chosen
 * once per process by the first constructor call, using the queue broker connection settings: a
 * STOMP transport if the settings say so, otherwise AMQP. Every instance then shares that static
 * transport, and each public method forwards to it, sometimes fixing options such as auto-delete
 * or queue limits.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Dto.Synchronization;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationRabbitProvider : ISynchronizationRabbitProvider
{
    /// <summary>
    /// The transport is static, so every instance and every caller talks to the same transport
    /// object for the process lifetime.
    /// </summary>
    private static IMessageTransportProvider transportProvider;
    private static bool isInitialized = false;
    private static readonly object initLock = new();

    public SynchronizationRabbitProvider(IServiceProvider serviceProvider)
    {
        // This fast path skips the lock once setup has run; the second check inside the lock stops
        // two racing constructors from both choosing a transport.
        if (isInitialized) return;

        lock (initLock)
        {
            if (isInitialized) return;

            // Settings are read only during the first successful construction, so later changes to
            // the broker type are not picked up. If resolving the settings or the transport
            // throws, isInitialized stays false and the next construction tries again.
            var settingsService = serviceProvider.GetRequiredService<ISynchronizationSettingsService>();
            var connectionSettings = settingsService.GetSynchronizationQueueBrokerConnectionSettings();
            
            transportProvider = connectionSettings.IsSTOMP
                ? serviceProvider.GetRequiredService<STOMPTransportProvider>()
                : serviceProvider.GetRequiredService<AMQPTransportProvider>();

            // The flag is set only after transportProvider is assigned, so the fast path never
            // sees a set flag without a transport.
            isInitialized = true;
        }
    }

    public async Task<bool> PublishMessage<T>(string exchangeName, string routingKey, QueueMessage<T> message, List<string> headers) where T : class
    {
        return await transportProvider.PublishMessageAsync(exchangeName, routingKey, message, headers);
    }

    public async Task<bool> PublishBaseMessage(string exchangeName, string routingKey, string message, List<string> headers)
    {
        return await transportProvider.PublishBaseMessageAsync(exchangeName, routingKey, message, headers);
    }

    /// <summary>
    /// Because this method is async void, the caller returns without waiting for consuming to
    /// start. A failure is written to the trace rather than thrown to the caller.
    /// </summary>
    public async void ConsumeFromQueue(string queueName)
    {
        try
        {
            await transportProvider.ConsumeFromQueueAsync(queueName);
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceError($"Consuming from queue {queueName} failed: {ex}");
        }
    }

    public async Task CreateQueue(string queueName)
    {
        await transportProvider.CreateQueueAsync(queueName);
    }

    /// <summary>
    /// Queues are capped at 250 messages unless the caller passes another limit.
    /// </summary>
    public async Task CreateLimitedQueue(string queueName, int numberOfMessages = 250)
    {
        await transportProvider.CreateQueueAsync(queueName, limited: true, numberOfMessages: numberOfMessages);
    }

    /// <summary>
    /// This is the same as CreateLimitedQueue, but the transport is also asked to allow a single
    /// consumer.
    /// </summary>
    public async Task CreateSingelConsumerLimitedQueue(string queueName, int numberOfMessages = 250)
    {
        await transportProvider.CreateQueueAsync(queueName, limited: true, singleConsumer: true, numberOfMessages: numberOfMessages);
    }

    public void DeleteConnection()
    {
        transportProvider.DeleteConnectionAsync();
    }

    public async Task DeleteQueue(string queueName)
    {
        await transportProvider.DeleteQueueAsync(queueName);
    }

    public async Task InitializeConnection(bool forceCloseExistingConnection = false)
    {
        await transportProvider.InitializeConnectionAsync(forceCloseExistingConnection);
    }

    public async Task CreateNonAutoDeleteExchange(string exchangeName)
    {
        await transportProvider.CreateExchangeAsync(exchangeName, autoDelete: false);
    }

    public async Task CreateNonAutoDeleteHeaderExchange(string exchangeName)
    {
        await transportProvider.CreateHeaderExchangeAsync(exchangeName, autoDelete: false);
    }

    public async Task CreateExchange(string exchangeName)
    {
        await transportProvider.CreateExchangeAsync(exchangeName);
    }

    public async Task BindQueue(string queueName, string exchangeName)
    {
        await transportProvider.BindQueueAsync(queueName, exchangeName);
    }

    public async Task UnbindQueue(string queueName, string exchangeName)
    {
        await transportProvider.UnbindQueueAsync(queueName, exchangeName);
    }

    public async Task DeleteExchange(string exchangeName)
    {
        await transportProvider.DeleteExchangeAsync(exchangeName);
    }

    public async Task DisableConsumingOnQueue(string queueName)
    {
        await transportProvider.StopConsumingQueueAsync(queueName);
    }

    public bool IsRabbitConnectionAvailable()
    {
        return transportProvider.IsRabbitConnectionAvailable();
    }

    public bool IsRabbitConnecting() 
    {
        return transportProvider.IsRabbitConnecting();
    }

    /// <summary>
    /// The connection counts as ready only when it is available and the transport's ready flag is
    /// set. The availability check runs first and short-circuits.
    /// </summary>
    public bool IsRabbitConnectionReadyToUse() 
    {
        return transportProvider.IsRabbitConnectionAvailable() && transportProvider.IsRabbitConnectionReadyToUse();
    }

    public void SetIsRabbitConnectionReadyToUse(bool isRabbitConnectionReadyToUse) 
    {
        transportProvider.SetIsRabbitConnectionReadyToUse(isRabbitConnectionReadyToUse);
    }

    public bool ShouldConnectionResetted()
    {
        return transportProvider.ShouldConnectionBeReset();
    }

    public async Task<bool> CheckIfQueueIsEmpty(string name)
    {
        var count = await transportProvider.GetMessageCountAsync(name);
        // The count comes from the transport, and only an exact zero counts as empty.
        return count == 0;
    }

    public async Task<int> GetNumberOfMessagesOnQueue(string name)
    {
        var count = await transportProvider.GetMessageCountAsync(name);
        return count;
    }

    /// <summary>
    /// The given settings are checked by the shared transport, even if they name a different broker
    /// type than the one chosen at startup.
    /// </summary>
    public async Task<bool> ValidateConnectionToRabbit(QueueBrokerConnectionSettings rabbitQueueSettings, bool ignoreExistingConnection)
    {
        return await transportProvider.ValidateConnectionSettings(rabbitQueueSettings, ignoreExistingConnection);
    }

    public async Task UnbindQueueFromHeaderExchangeAsync(string queueName, string exchangeName, List<string> headers)
    {
        await transportProvider.UnbindQueueFromHeaderExchangeAsync(queueName, exchangeName, headers);
    }

    public async Task BindQueueToHeaderExchange(string queueName, string exchangeName, List<string> headers)
    {
        await transportProvider.BindQueueToHeaderExchangeAsync(queueName, exchangeName, headers);
    }
}
