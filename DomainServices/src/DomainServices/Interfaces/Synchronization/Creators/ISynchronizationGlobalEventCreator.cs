/*
 * A global event creator builds a list of base synchronization events, taking a nullable start
 * date.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface ISynchronizationGlobalEventCreator : ISynchronizationEventCreator
{
    Task<List<BaseSynchronizationEvent>> CreateEvents(DateTime? startDate);
}
