/*
 * For one mission Guid, lists the client names whose synchronization should be enabled and those
 * whose synchronization should be disabled.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationClientsChangesResult
    {
        public Guid MissionId { get; set; }
        public List<string> ClientsToEnableSynchronization { get; set; }
        public List<string> ClientsToDisableSynchronization { get; set; }
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them straight away.
        /// </summary>
        public SynchronizationClientsChangesResult()
        {
            this.ClientsToEnableSynchronization = new List<string>();
            this.ClientsToDisableSynchronization = new List<string>();
        }
    }
}
