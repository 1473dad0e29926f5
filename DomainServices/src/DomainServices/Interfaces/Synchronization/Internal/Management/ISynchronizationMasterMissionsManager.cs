/*
 * Lists the synchronized mission ids, department ids and the missions' initial queue names.
 */
namespace DomainServices.Interfaces.Synchronization.Internal.Management;

public interface ISynchronizationMasterMissionsManager
{
    Task<List<Guid>> GetSynchronizedMissions();
    Task<List<Guid>> GetSynchronizedDepartments();
    Task<List<string>> GetSynchronizedMissionsInitialQueues();
}
