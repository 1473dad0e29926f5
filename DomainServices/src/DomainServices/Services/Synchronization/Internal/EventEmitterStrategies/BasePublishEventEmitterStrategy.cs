/*
 * Publishes synchronization events to a RabbitMQ exchange through the rabbit provider. Each event
 * is wrapped in a queue message and sent with an empty routing key. Successful publishes are
 * logged unless the target is the session exchange. Subclasses either reuse EmitEvent and
 * EmitEvents as they are or override them to add steps around the publish.
 */
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.EventEmitterStrategies;
using DomainServices.Services.Synchronization.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Logging;

namespace DomainServices.Services.Synchronization.Internal.EventEmitterStrategies
{
    public abstract class BasePublishEventEmitterStrategy : IEventEmitterStrategy
    {
        private readonly ILogger logger;

        protected readonly ISynchronizationRabbitProvider rabbitProvider;

        public BasePublishEventEmitterStrategy(ISynchronizationRabbitProvider rabbitProvider, ILogger logger)
        {
            this.rabbitProvider = rabbitProvider;
            this.logger = logger;
        }

        public virtual async Task<bool> EmitEvent(BaseSynchronizationEvent currentEvent, string exchangeName,
            List<string> headers)
        {
            QueueMessage<BaseSynchronizationEvent> message = PrepareMessageToPublish(currentEvent);

            // The routing key is always empty, so delivery depends on the exchange and the headers
            // passed along. The bool returned by the provider is the method's result.
            if (await rabbitProvider.PublishMessage(exchangeName, string.Empty, message, headers))
            {
                // Publishes to the session exchange are not logged. Any other exchange gets an
                // info line with the event id, type and comma-joined headers.
                if (exchangeName != SynchronizationNamingHelper.GetSessionExchangeName())
                {
                    logger.SyncInfo(
                        $"Publishing event: {currentEvent.Id}, EventType: {currentEvent.EventType} into {exchangeName} headers:( {string.Join(",", headers)})");
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Publishes one event at a time in list order and stops at the first failed publish.
        /// Events before that one stay published. An empty list publishes nothing and returns true.
        /// </summary>
        public virtual async Task<bool> EmitEvents(List<BaseSynchronizationEvent> events, string exchangeName,
            List<string> headers)
        {
            foreach (var currentEvent in events)
            {
                QueueMessage<BaseSynchronizationEvent> message = PrepareMessageToPublish(currentEvent);
                if (await rabbitProvider.PublishMessage(exchangeName, string.Empty, message, headers))
                {
                    if(exchangeName != SynchronizationNamingHelper.GetSessionExchangeName())  logger.SyncInfo(
                        $"Publishing event: {currentEvent.Id}, EventType: {currentEvent.EventType} into {exchangeName}  headers:( {string.Join(",", headers)})");
                }
                else
                {
                    // Once one publish reports failure, the later events in the list are not
                    // attempted.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Both emit methods wrap every outgoing event here, so a change to the message envelope
        /// only needs to be made in one place.
        /// </summary>
        private QueueMessage<BaseSynchronizationEvent> PrepareMessageToPublish(BaseSynchronizationEvent currentEvent)
        {
            return new QueueMessage<BaseSynchronizationEvent>(currentEvent);
        }
    }
}
