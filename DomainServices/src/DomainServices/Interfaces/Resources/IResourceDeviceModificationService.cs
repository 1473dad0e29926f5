/*
 * Declares writes to the devices assigned to resources and mission resources: creation, upserts
 * and clearing of assignments.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Mission.Resources.ResourceDevices;

namespace DomainServices.Interfaces.Resources;

public interface IResourceDeviceModificationService
{
    Task CreateResourceDevices(Guid resourceId, IEnumerable<ResourceDeviceContract> devices);
    
    /// <summary>
    /// Batch form of the creation above, mapping each resource id to its own list of devices.
    /// </summary>
    Task CreateResourceDevices(Dictionary<Guid, List<ResourceDeviceContract>> resourceDevicesDictionary);
    
    Task UpsertPredefinedResourceDevices(Guid resourceId, List<ResourceDeviceContract> devices, DateTime? dateModified = null);
    
    Task UpsertMissionResourceDevices(Guid missionResourceId, List<MissionResourceDeviceContract> devices);
    
    /// <summary>
    /// The only member that returns a value, a Guid.
    /// </summary>
    Task<Guid> UpsertResourceDevice(ResourceDeviceContract device);
    
    /// <summary>
    /// Clearing comes in three scopes: a grouping resource, a single mission resource and a
    /// resource. Only the first two accept an optional modification date.
    /// </summary>
    Task ClearGroupingAssign(Guid groupingResourceId, DateTime? dateModified = null);
    Task ClearSingleMissionResourceAssign(Guid singleMissionResourceId, DateTime? dateModified = null);
    Task ClearResourceAssign(Guid resourceId);
}
