/*
 * Records a client name, an optional last global event id, and nullable last mission event ids
 * keyed by Guid.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationClientStateContract
    {
        public string Name { get; set; }
        public Guid? LastGlobalEventId { get; set; }
        public Dictionary<Guid, Guid?> LastMissionEventIds { get; set; }
    }
}
