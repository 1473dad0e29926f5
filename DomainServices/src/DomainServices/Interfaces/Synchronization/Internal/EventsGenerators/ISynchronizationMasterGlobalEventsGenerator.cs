/*
 * Builds the list of global events from an optional start date.
 */
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.EventsGenerators;

public interface ISynchronizationMasterGlobalEventsGenerator
{
    Task<List<BaseSynchronizationEvent>> GenerateEvents(DateTime? startDate);
}
