/*
 * Abstracts the message broker. It covers setting up and deleting the connection, creating,
 * binding and deleting queues and exchanges, header-exchange binding by a header list, message
 * counts and starting or stopping consumption. Typed or raw string messages are published, each
 * returning a boolean success flag. Readiness is shown by synchronous flags for availability,
 * connecting, the need for a reset and a settable ready-to-use state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Dto.Synchronization;

namespace DomainServices.Interfaces.Synchronization.Internal
{
    public interface IMessageTransportProvider
    {
        /// <summary>
        /// forceCloseConnection defaults to false.
        /// </summary>
        Task InitializeConnectionAsync(
            bool forceCloseConnection = false
        );

        /// <summary>
        /// Defaults are limited false, singleConsumer false and numberOfMessages 250.
        /// </summary>
        Task CreateQueueAsync(
            string name,
            bool limited = false,
            bool singleConsumer = false,
            int numberOfMessages = 250
        );

        Task BindQueueAsync(
            string queue,
            string exchange
        );

        Task UnbindQueueAsync(
            string queue,
            string exchange);

        Task DeleteQueueAsync(
            string name
        );

        /// <summary>
        /// autoDelete defaults to true here and for header exchanges.
        /// </summary>
        Task CreateExchangeAsync(
            string name,
            bool autoDelete = true
        );

        Task CreateHeaderExchangeAsync(
            string name,
            bool autoDelete = true
        );

        Task DeleteExchangeAsync(
            string name
        );

        /// <summary>
        /// Returns the message count of the named queue as an int.
        /// </summary>
        Task<int> GetMessageCountAsync(
            string queue
        );

        Task ConsumeFromQueueAsync(
            string queueName
        );

        Task StopConsumingQueueAsync(
            string queueName
        );

        /// <summary>
        /// Generic over a class payload wrapped in QueueMessage&lt;T&gt;, with headers as a string
        /// list; the boolean reports whether publishing succeeded.
        /// </summary>
        Task<bool> PublishMessageAsync<T>(
            string exchange,
            string routingKey,
            QueueMessage<T> message,
            List<string> headers
        ) where T : class;

        /// <summary>
        /// Same shape as the generic publish, but the message is already a string.
        /// </summary>
        Task<bool> PublishBaseMessageAsync(
            string exchange,
            string routingKey,
            string message,
            List<string> headers
        );

        Task DeleteConnectionAsync(
        );

        bool IsRabbitConnectionAvailable();

        bool ShouldConnectionBeReset();

        /// <summary>
        /// Takes candidate broker settings and a flag for ignoring the existing connection, and
        /// returns a boolean.
        /// </summary>
        Task<bool> ValidateConnectionSettings(
            QueueBrokerConnectionSettings rabbitQueueSettings,
            bool ignoreExistingConnection
        );
        /// <summary>
        /// Header binding takes a list of header strings; unbinding below takes the same three
        /// arguments.
        /// </summary>
        Task BindQueueToHeaderExchangeAsync(
            string queueName,
            string exchangeName,
            List<string> headers
        );
        Task UnbindQueueFromHeaderExchangeAsync(
            string queueName,
            string exchangeName,
            List<string> headers
        );

        /// <summary>
        /// Synchronous state checks with no arguments; SetIsRabbitConnectionReadyToUse is the only
        /// setter among them.
        /// </summary>
        bool IsRabbitConnecting();
        void SetIsRabbitConnectionReadyToUse(bool isRabbitConnectionReadyToUse);
        bool IsRabbitConnectionReadyToUse();
    }
}
