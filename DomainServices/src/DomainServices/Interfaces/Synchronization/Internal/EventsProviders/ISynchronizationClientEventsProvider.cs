namespace DomainServices.Interfaces.Synchronization.Internal.EventsProviders;

public interface ISynchronizationClientEventsProvider : ISynchronizationEventsProvider
{
}
