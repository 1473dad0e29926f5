/*
 * Declares read-only queries over resource devices. These cover lookups by monitoring id, by
 * resource, by mission resource and by group template, checks on usage, and the devices still
 * unused in a mission.
 */
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Mission.Resources.ResourceDevices;

namespace DomainServices.Interfaces.Resources;

public interface IResourceDeviceReadingSubservice
{
    Task<ResourceUsingDeviceContract> GetResourceUsingDeviceByMonitorigId(string monitoringId);
    Task<ResourceDeviceUsagesContract> GetDeviceUsagesByMonitoringId(Guid missionId, string monitoringId, Guid? excludeId);

    Task<List<ResourceDeviceContract>> GetDevicesByResourceId(Guid resourceId);

    Task<List<ResourceDeviceContract>> GetMissionResourceDevices(Guid resourceId);

    /// <summary>
    /// Returns a bool rather than a contract, so the caller decides how to handle a value that is
    /// already in use.
    /// </summary>
    Task<bool> IsOptaAlreadyUsed(string opta, Guid? missionId, Guid? excludeResourceId);
    
    Task<List<ResourceDeviceContract>> GetDevicesByResourceGroupTemplateId(Guid resourceGroupTemplateId);

    Task<ResourcesByMonitoringIdContract> GetResourceIdByMonitoringId(string monitoringId);

    /// <summary>
    /// A Dictionary cannot hold two entries for the same key, so each monitoring id string maps to
    /// exactly one resource Guid.
    /// </summary>
    Task<Dictionary<string, Guid>> GetMonitoringIdWithResourceId();

    Task<List<CommunicationDeviceContract>> GetUnusedDevicesForMission(Guid missionId, Guid? includeResourceId);

    /// <summary>
    /// The only synchronous member; it returns the list directly rather than a Task.
    /// </summary>
    List<ResourceDeviceContract> GetGroupLeaderDevices(Guid missionResourceId);
}
