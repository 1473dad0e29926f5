namespace DomainServices.Interfaces.Synchronization.Handlers;

/// <summary>
/// Handles one category of mission synchronization events.
/// </summary>
public interface IMissionSynchronizationEventHandler : ISynchronizationEventHandler
{
}
