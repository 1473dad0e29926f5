/*
 * Groups synchronization events into one global list plus lists of mission events keyed by Guid.
 * The constructor stores the collections it is given by reference, so changes made to them later
 * show through, and a null argument leaves the property null.
 */
using DomainServices.Contracts.Synchronization.Events;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationClientEventsContract
    {
        public List<BaseSynchronizationEvent> GlobalEvents { get; }
        public Dictionary<Guid, List<BaseMissionSynchronizationEvent>> MissionEvents { get; }

        public SynchronizationClientEventsContract(List<BaseSynchronizationEvent> globalEvents,
            Dictionary<Guid, List<BaseMissionSynchronizationEvent>> missionEvents)
        {
            GlobalEvents = globalEvents;
            MissionEvents = missionEvents;
        }
    }
}
