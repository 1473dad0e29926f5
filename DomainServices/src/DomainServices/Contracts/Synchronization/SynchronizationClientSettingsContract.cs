/*
 * Carries four settable boolean switches for client synchronization. Each is false unless it is
 * set.
 */
using Common.Enums;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationClientSettingsContract
    {
        public bool UseDepartmentMissionAccess { get; set; }
        public bool AllowElsMissionSynchronization { get; set; }
        public bool OnlyActiveMissionSynchronization { get; set; }
        public bool FullSynchronization { get; set; }
    }
}
