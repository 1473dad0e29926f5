/*
 * Reads and writes the master synchronization state as a single enum value.
 */
using Common.Enums;

namespace DomainServices.Interfaces.Synchronization.Internal.Management;

public interface ISynchronizationMasterStateManager
{
    Task<SynchronizationMasterStateEnum> GetMasterSynchronizationState();

    Task UpdateMasterSynchronizationState(SynchronizationMasterStateEnum state);
}
