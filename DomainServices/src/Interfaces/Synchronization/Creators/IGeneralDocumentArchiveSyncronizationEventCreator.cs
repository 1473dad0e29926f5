/*
 * Builds synchronization event lists for the general document archive in three ways: for a client
 * since an optional start date, for newly listed departments, or as delete events for departments.
 */
using DomainServices.Contracts.Synchronization.Events;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Interfaces.Synchronization.Creators
{
    public interface IGeneralDocumentArchiveSyncronizationEventCreator
    {
        Task<List<BaseSynchronizationEvent>> CreateEvents(string clientName, DateTime? startDate);
        Task<List<BaseSynchronizationEvent>> CreateEvents(List<Guid> newDepartments, string clientName = null, DateTime? startDate = null);
        Task<List<BaseSynchronizationEvent>> CreateDeleteEvents(List<Guid> departments, string clientName = null);
    }
}
