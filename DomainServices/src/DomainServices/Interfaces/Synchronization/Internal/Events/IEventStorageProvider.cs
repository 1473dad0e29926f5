/*
 * Returns the IEventStorage for callers to read and write events through.
 */
namespace DomainServices.Interfaces.Synchronization.Internal.Events;

public interface IEventStorageProvider
{
    IEventStorage GetEventStorage();
}
