/*
 * Supplies the function that consumes one message; it takes a ConsumableMessage and a string and
 * returns a bool.
 */
using DomainServices.Contracts.Synchronization.Rabbit;

namespace DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies;

public interface IEventConsumerStrategy
{
    Func<ConsumableMessage, string, Task<bool>> GetConsumingFunction();
}
