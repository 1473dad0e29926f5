/*
 * Plain publish strategy that adds nothing to the base class, so events go straight to the
 * exchange with the base logging and the stop-at-first-failure batch behaviour.
 */
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.EventEmitterStrategies;
using Common.Logging;

namespace DomainServices.Services.Synchronization.Internal.EventEmitterStrategies;

public class PublishEventEmitterStrategy : BasePublishEventEmitterStrategy, IEventEmitterStrategy
{
    public PublishEventEmitterStrategy(ISynchronizationRabbitProvider rabbitProvider, ILogger logger) : base(rabbitProvider, logger)
    {
    }
}
