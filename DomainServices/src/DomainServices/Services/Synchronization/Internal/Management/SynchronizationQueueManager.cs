/*
 * Passes queue and exchange management for synchronization on to the Rabbit provider. It adds name
 * checks to the subscribe, unsubscribe, bind and header-binding calls. Most methods await a single
 * provider call and do nothing else. CreateInitialTemporaryQueue instead creates a
 * mission-specific queue in the internal event queue storage. Counting messages returns zero when
 * the provider says its connection is not ready.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Services.Synchronization.Helpers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Synchronization.Internal.Management {
    public class SynchronizationQueueManager : ISynchronizationQueueManager {
        private readonly ISynchronizationRabbitProvider rabbitProvider;
        private readonly IEventInternalQueueStorage eventInternalQueueStorage;

        /// <summary>
        /// This field is static, so a strategy set through any instance is seen by all of them, and
        /// the last SetConsumerStrategy call wins.
        /// </summary>
        private static IEventConsumerStrategy eventConsumerStrategy;

        public SynchronizationQueueManager(ISynchronizationRabbitProvider rabbitProvider, IEventInternalQueueStorage eventInternalQueueStorage) {
            this.rabbitProvider = rabbitProvider;
            this.eventInternalQueueStorage = eventInternalQueueStorage;
        }

        public Task SubscribeQueue(string queueName) {
            // An empty string fails the same way as null, with an ArgumentNullException that names
            // the parameter.
            if (string.IsNullOrEmpty(queueName)) {
                throw new ArgumentNullException(nameof(queueName));
            }

            // The provider call is not awaited; the method returns an already completed task once
            // that call returns.
            rabbitProvider.ConsumeFromQueue(queueName);

            return Task.CompletedTask;
        }

        public async Task UnSubscribeQueue(string queueName) {
            if (string.IsNullOrEmpty(queueName)) {
                throw new ArgumentNullException(nameof(queueName));
            }

            await rabbitProvider.DisableConsumingOnQueue(queueName);
        }

        public async Task BindQueue(string queueName, string exchangeName) {
            if (string.IsNullOrEmpty(queueName)) {
                throw new ArgumentNullException(nameof(queueName));
            }

            if (string.IsNullOrEmpty(exchangeName)) {
                throw new ArgumentNullException(nameof(exchangeName));
            }

            await rabbitProvider.BindQueue(queueName, exchangeName);
        }

        /// <summary>
        /// Only the two names are checked; headers goes to the provider exactly as given.
        /// </summary>
        public async Task BindQueueToHeaderExchange(string queueName, string exchangeName, List<string> headers) {
            if (string.IsNullOrEmpty(queueName)) {
                throw new ArgumentNullException(nameof(queueName));
            }

            if (string.IsNullOrEmpty(exchangeName)) {
                throw new ArgumentNullException(nameof(exchangeName));
            }

            await rabbitProvider.BindQueueToHeaderExchange(queueName, exchangeName, headers);
        }

        public async Task UnbindQueueFromHeaderExchange(string queueName, string exchangeName, List<string> headers) {
            if (string.IsNullOrEmpty(queueName)) {
                throw new ArgumentNullException(nameof(queueName));
            }

            if (string.IsNullOrEmpty(exchangeName)) {
                throw new ArgumentNullException(nameof(exchangeName));
            }

            await rabbitProvider.UnbindQueueFromHeaderExchangeAsync(queueName, exchangeName, headers);
        }

        /// <summary>
        /// Unlike UnSubscribeQueue, this has no name check and calls the provider directly.
        /// </summary>
        public async Task DisableConsumingOnQueue(string queueName) {
            await rabbitProvider.DisableConsumingOnQueue(queueName);
        }

        public void SetConsumerStrategy(IEventConsumerStrategy eventstrategy) {
            eventConsumerStrategy = eventstrategy;
        }

        public Task ProcessInitialTemporaryQueue(Guid missionId) {
            return Task.CompletedTask;
        }

        public async Task CreateInitialTemporaryQueue(Guid missionId) {
            // The internal queue name comes from the mission id through the naming helper. The
            // queue is created in the internal event queue storage, not through the Rabbit
            // provider.
            var internalQueueName = SynchronizationNamingHelper.GetMissionInitialInternalQueueName(missionId);

            await eventInternalQueueStorage.CreateInternalQueue(internalQueueName);
        }

        public async Task UnbindQueue(string name, string exchangeToUnbind) {
            await rabbitProvider.UnbindQueue(name, exchangeToUnbind);
        }

        public async Task CreateExchange(string name) {
            await rabbitProvider.CreateExchange(name);
        }

        public async Task CreateNonAutoDeleteExchange(string name) {
            await rabbitProvider.CreateNonAutoDeleteExchange(name);
        }
        
        public async Task CreateNonAutoDeleteHeaderExchange(string name) {
            await rabbitProvider.CreateNonAutoDeleteHeaderExchange(name);
        }

        public async Task CreateQueue(string name) {
            await rabbitProvider.CreateQueue(name);
        }

        /// <summary>
        /// Without an explicit limit, the provider is asked for a queue limited to 250 messages.
        /// How that limit is enforced is up to the provider.
        /// </summary>
        public async Task CreateLimitedQueue(string name, int numberOfMessages = 250) {
            await rabbitProvider.CreateLimitedQueue(name, numberOfMessages);
        }


        public async Task DeleteExchange(string name) {
            await rabbitProvider.DeleteExchange(name);
        }

        public async Task DeleteQueue(string name) {
            await rabbitProvider.DeleteQueue(name);
        }

        public async Task DeleteQueueNoWait(string name) {
            await rabbitProvider.DeleteQueue(name);
        }

        /// <summary>
        /// Wraps the provider's synchronous connection check in a completed task.
        /// </summary>
        public Task<bool> IsChannelAvailable() {
            return Task.FromResult(rabbitProvider.IsRabbitConnectionAvailable());
        }

        public async Task<bool> CheckIfQueueIsEmpty(string queueName) {
            return await rabbitProvider.CheckIfQueueIsEmpty(queueName);
        }

        public async Task<int> GetNumberOfMessagesOnQueue(string queueName) {
            // When the connection is not ready the result is 0, the same as for an empty queue, so
            // a zero here doesn't prove the queue is empty.
            if (rabbitProvider.IsRabbitConnectionReadyToUse())
                return await rabbitProvider.GetNumberOfMessagesOnQueue(queueName);
            else
                return 0;
        }
    }
}
