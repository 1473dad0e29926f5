/*
 * Builds landmark object synchronization events for a client, for one landmark object, or for a
 * list of departments. The two targeted overloads add an encrypted flag and have no default
 * arguments.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization.Events;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Interfaces.Synchronization.Creators
{
    public interface ILandmarkObjectSyncronizationEventCreator
    {
        Task<List<BaseSynchronizationEvent>> CreateEvents(string clientName = "", DateTime? startDate = null);
        Task<List<BaseSynchronizationEvent>> CreateEvents(Guid LandmarkObjectId, bool encrypted, DateTime? startDate);
        Task<List<BaseSynchronizationEvent>> CreateEvents(List<Guid> newDepartments, bool encrypted, DateTime? startDate);
    }
}
