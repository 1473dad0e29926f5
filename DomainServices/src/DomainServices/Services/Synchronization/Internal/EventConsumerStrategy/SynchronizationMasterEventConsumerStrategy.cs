/*
 * Builds the delegate the master node uses to consume synchronization messages. Each message is
 * converted to an event and processed under claims computed for the admin site rather than the
 * event's site. The event is passed to the master message consumer as a document archive, mission
 * or general queue message, and the consumer's boolean result becomes the delegate's result.
 */
using static Common.Consts;
using DomainModel.Security;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies;
using DomainServices.Security.Sessions;

namespace DomainServices.Services.Synchronization.Internal.EventConsumerStrategy;

public class SynchronizationMasterEventConsumerStrategy : ISynchronizationMasterEventConsumerStrategy
{
    private readonly ISynchronizationMasterMessageConsumer synchronizationMasterMessageConsumer;
    private readonly ISynchronizationSiteClaimsProvider synchronizationSiteClaimsProvider;
    private readonly IUserSessionManager userSessionManager;
    private readonly ISecurityContextProvider securityContextProvider;
    private ISynchronizationEventHandlerMatcher matcher;

    /// <summary>
    /// Dependencies are injected once here rather than resolved from a scope for each message, so
    /// every consumed message uses the same instances.
    /// </summary>
    public SynchronizationMasterEventConsumerStrategy(
        ISynchronizationEventHandlerMatcher matcher,
        ISynchronizationMasterMessageConsumer synchronizationMasterMessageConsumer,
        ISynchronizationSiteClaimsProvider synchronizationSiteClaimsProvider,
        ISecurityContextProvider securityContextProvider,
        IUserSessionManager userSessionManager)
    {
        this.matcher = matcher;
        this.synchronizationMasterMessageConsumer = synchronizationMasterMessageConsumer;
        this.synchronizationSiteClaimsProvider = synchronizationSiteClaimsProvider;
        this.securityContextProvider = securityContextProvider;
        this.userSessionManager = userSessionManager;
    }

    public Func<ConsumableMessage, string, Task<bool>> GetConsumingFunction()
    {
        
        return async (message, queueName) =>
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            var synchronizationEvent = message.ToEvent();


            // SitesIds.AdminSiteId comes from the statically imported Common.Consts. The
            // impersonation ends when this block exits, after the consumer's task completes.
            using (securityContextProvider.Impersonate(await synchronizationSiteClaimsProvider.GetClaimsForEvent(synchronizationEvent, SitesIds.AdminSiteId)))
            {
                // Same type order as on the client: document archive first, then mission, then the
                // general event.
                if (synchronizationEvent is BaseDocumentArchiveSynchronizationEvent docSynchronizationEvent)
                {
                    return await synchronizationMasterMessageConsumer.ConsumeSynchronizationMessage(new QueueMessage<BaseDocumentArchiveSynchronizationEvent>(docSynchronizationEvent));
                }
                else
                if (synchronizationEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent)
                {
                    return await synchronizationMasterMessageConsumer.ConsumeSynchronizationMessage(new QueueMessage<BaseMissionSynchronizationEvent>(missionSynchronizationEvent));
                }
                // Unlike the client delegate, this one returns the consumer's result as it is, so
                // a false from the consumer reaches the caller.
                return await synchronizationMasterMessageConsumer.ConsumeSynchronizationMessage(new QueueMessage<BaseSynchronizationEvent>(synchronizationEvent));
            }
        };
    }
}
