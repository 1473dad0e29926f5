namespace DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies;

public interface ISynchronizationClientEventConsumerStrategy : IEventConsumerStrategy
{
}
