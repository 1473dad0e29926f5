/*
 * Reports synchronization changes for one named client: whether global data should be refreshed,
 * the mission Guids to enable or disable, and the departments added or removed.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationClientChangesResult
    {
        public string ClientName { get; set; }
        public bool ShouldRefreshGlobalData { get; set; }
        public List<Guid> MissionsToEnableSynchronization { get; set; }
        public List<Guid> NewDepartments { get; set; }

        public List<Guid> RemovedDepartments { get; set; }
        public List<Guid> MissionsToDisableSynchronization { get; set; }
        /// <summary>
        /// Only the two mission lists are created here. NewDepartments and RemovedDepartments start
        /// as null, so readers must null-check them or assign lists first.
        /// </summary>
        public SynchronizationClientChangesResult()
        {
            this.MissionsToEnableSynchronization = new List<Guid>();
            this.MissionsToDisableSynchronization = new List<Guid>();
        }
    }
}
