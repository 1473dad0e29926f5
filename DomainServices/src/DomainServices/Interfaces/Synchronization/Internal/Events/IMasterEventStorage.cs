/*
 * Extends IEventStorage with the dates of the last generated events and a global event query
 * filtered by an array of categories.
 */
using Common.Enums;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.Events;

public interface IMasterEventStorage : IEventStorage
{
    /// <summary>
    /// Both date getters are synchronous and return null when there is no date.
    /// </summary>
    DateTime? GetLastGeneratedGlobalEventDate();

    DateTime? GetLastGeneratedEventDate();

    Task<List<BaseSynchronizationEvent>> GetGlobalEvents(global::Common.Enums.EntityEnums.SynchronizationEventCategory[] synchronizationEventCategories);
}
