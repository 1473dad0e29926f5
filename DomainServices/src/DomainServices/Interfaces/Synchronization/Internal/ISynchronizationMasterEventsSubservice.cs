/*
 * Resolves one event to a boolean outcome, and cleans master events in batches of the given size.
 */
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationMasterEventsSubservice
{
    Task<bool> ResolveEvent(
        BaseSynchronizationEvent currentEvent);

    Task CleanMasterEvents(int batchSize);
}
