/*
 * Returns an ISynchronizationStrategy through a synchronous, parameterless call.
 */
using DomainServices.Interfaces.Synchronization.SynchronizationStrategies;

namespace DomainServices.Interfaces.Synchronization;

public interface ISynchronizationStrategyService
{
    ISynchronizationStrategy GetSynchronizationStrategy();
}
