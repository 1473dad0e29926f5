namespace DomainServices.Interfaces.Synchronization.Internal.Events;

/// <summary>
/// Event storage of a synchronization client.
/// </summary>
public interface IClientEventStorage : IEventStorage
{
}
