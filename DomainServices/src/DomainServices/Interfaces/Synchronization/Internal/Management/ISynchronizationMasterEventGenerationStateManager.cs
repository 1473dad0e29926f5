/*
 * Tracks which missions are being processed for each client, and a global switch that enables or
 * disables processing.
 */
namespace DomainServices.Interfaces.Synchronization.Internal.Management;

public interface ISynchronizationMasterEventGenerationStateManager
{
    /// <summary>
    /// Returns mission ids only, without their client ids.
    /// </summary>
    Task<List<Guid>> GetProcessedMissions();

    /// <summary>
    /// Add and remove take the same mission and client pair.
    /// </summary>
    Task AddSynchronizationMissionToProcessing(Guid synchronizationMissionId, Guid clientId);
    
    Task RemoveMissionFromProcessing(Guid synchronizationMissionId, Guid clientId);
    
    Task<bool> IsProcessingEnabled();

    Task EnableProcessing();

    Task DisableProcessing();

    /// <summary>
    /// Answers for one client, while GetProcessedMissions lists missions across clients.
    /// </summary>
    Task<bool> IsClientProcessing(Guid clientId);
}
