namespace DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies;

public interface ISynchronizationMasterEventConsumerStrategy : IEventConsumerStrategy
{
}
