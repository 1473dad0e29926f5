/*
 * Builds the delegate a client node uses to consume synchronization messages from a queue. For
 * each message it converts the payload to an event, creates a dependency-injection scope and
 * impersonates the claims computed for the event's own site. It then hands the event to the client
 * message consumer, wrapped as a document archive, mission or general queue message.
 */
using DomainModel.Security;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies;
using DomainServices.Security.Sessions;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Services.Synchronization.Internal.EventConsumerStrategy;

public class SynchronizationClientEventConsumerStrategy : ISynchronizationClientEventConsumerStrategy
{
    private readonly IServiceProvider serviceProvider;
    private readonly IUserSessionManager userSessionManager;
    private readonly ISynchronizationSettingsService synchronizationSettingsService;

    public SynchronizationClientEventConsumerStrategy(
        IServiceProvider serviceProvider,
        IUserSessionManager userSessionManager,
        ISynchronizationSettingsService synchronizationSettingsService)
    {
        this.serviceProvider = serviceProvider;
        this.userSessionManager = userSessionManager;
        this.synchronizationSettingsService = synchronizationSettingsService;
    }

    public Func<DomainServices.Contracts.Synchronization.Rabbit.ConsumableMessage, string, Task<bool>> GetConsumingFunction()
    {
        return async (consumedMessage, queueName) =>
        {
            if (consumedMessage == null)
                throw new ArgumentNullException(nameof(consumedMessage));

            var clientInfo = synchronizationSettingsService.GetSynchronizationClientInfo();

            var synchronizationEvent = consumedMessage.ToEvent();

            using IServiceScope scope = serviceProvider.CreateScope();

            // These services come from a fresh scope for each message, and the scope is disposed
            // when the lambda returns, so scoped instances are not shared between messages.
            var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();

            var synchronizationSiteClaimsProvider = scope.ServiceProvider.GetRequiredService<ISynchronizationSiteClaimsProvider>();

            var synchronizationClientMessageConsumer = scope.ServiceProvider.GetService<ISynchronizationClientMessageConsumer>();


            // The claims are computed for the event's SiteId, whereas the master uses the admin
            // site. The impersonation is disposed when the block ends, after the consumer
            // finishes.
            using (securityContextProvider.Impersonate(await synchronizationSiteClaimsProvider.GetClaimsForEvent(synchronizationEvent, synchronizationEvent.SiteId)))
            {
                // Document archive events are tested before mission events, so an event matching
                // both takes the document path. Each branch builds a QueueMessage typed to that
                // event class.
                if (synchronizationEvent is BaseDocumentArchiveSynchronizationEvent docSynchronizationEvent)
                {
                    await synchronizationClientMessageConsumer.ConsumeSynchronizationMessage(new QueueMessage<BaseDocumentArchiveSynchronizationEvent>(docSynchronizationEvent));
                    return true;
                }
                else if (synchronizationEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent)
                {
                    await synchronizationClientMessageConsumer.ConsumeSynchronizationMessage(new QueueMessage<BaseMissionSynchronizationEvent>(missionSynchronizationEvent));
                    return true;
                }
                await synchronizationClientMessageConsumer.ConsumeSynchronizationMessage(new QueueMessage<BaseSynchronizationEvent>(synchronizationEvent));
                // All three branches return true and the consumer's own outcome is not passed
                // back, so only an exception signals failure.
                return true;
            }
        };
    }
}
