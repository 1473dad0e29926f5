/*
 * Publishes messages from an in-memory event queue to RabbitMQ while the Rabbit connection is
 * usable. Each start action checks the connection through a scoped provider. It then gives the
 * queue storage a callback that publishes every dequeued message. A failed publish or the stop
 * action halts queue processing. A static flag records whether publishing is active, so all
 * instances report the same status through IsHostedServiceWorking.
 */
using System;
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Services.HostedService;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;

namespace Services.HostedServices
{
    public class InMemoryQueuePublishingHostedService : BaseSynchronizationHostedService
    {
        private readonly IEventInternalQueueStorage _eventInternalQueueStorage;
        /// <summary>
        /// Static, so every instance shares it. It is true only between a successful start and
        /// either a stop or a failed publish.
        /// </summary>
        private static bool InMemoryQueuePublishingHostedServiceWorkingStatus;

        public InMemoryQueuePublishingHostedService(IEventInternalQueueStorage eventInternalQueueStorage,
            IHostedServiceSiteClaimsProvider claimsProvider,
            ILogger logger, IServiceProvider serviceProvider) : base(claimsProvider, logger, serviceProvider)
        {
            _eventInternalQueueStorage = eventInternalQueueStorage;
        }

        public override bool IsHostedServiceWorking()
        {
            return InMemoryQueuePublishingHostedServiceWorkingStatus;
        }

        public override Task StartSynchronizationHostedServiceAction(IServiceScope scope)
        {
            var synchronizationSettingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();
            var rabbitProvider = scope.ServiceProvider.GetRequiredService<ISynchronizationRabbitProvider>();

            // With no usable connection, queue processing is halted and the status cleared rather
            // than starting a publisher that cannot deliver.
            if (!rabbitProvider.IsRabbitConnectionReadyToUse())
            {
                _eventInternalQueueStorage.StopProcessing();
                InMemoryQueuePublishingHostedServiceWorkingStatus = false;
                return Task.CompletedTask;
            }

            InMemoryQueuePublishingHostedServiceWorkingStatus = true;
            _eventInternalQueueStorage.StartProcessing(async (msg, exchange, headers) =>
                {
                    // Publishes with an empty routing key, the message body and the headers. A
                    // false result logs the body, clears the status and halts processing, so no
                    // further messages are published until the next start action.
                    if (!await rabbitProvider.PublishBaseMessage(exchange, "", msg.Body, headers))
                    {
                        logger.Error("Error while Publishing Internal Queue message " + msg.Body);
                        InMemoryQueuePublishingHostedServiceWorkingStatus = false;
                        _eventInternalQueueStorage.StopProcessing();
                    }
                }
            );

            return Task.CompletedTask;
        }

        public override Task StopSynchronizationHostedServiceAction()
        {
            _eventInternalQueueStorage.StopProcessing();
            InMemoryQueuePublishingHostedServiceWorkingStatus = false;
            return Task.CompletedTask;
        }
    }
}
