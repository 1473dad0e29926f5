/*
 * Answers lookups about which resources use a monitoring device, across three sources: permanent
 * links on ResourceDevice rows, per-mission links through a MissionResource's
 * MissionResourceDevices, and resource group templates. Each public method builds its own
 * repository query and keeps no state between calls, so they can be called in any order. Many
 * queries count a mission resource as active when it is not deleted, not Available, and its
 * mission is neither finished, ended nor deleted. Groups are followed through
 * GroupingMissionResourceId, which points members and leaders at the mission resource that groups
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Mission.Resources.ResourceDevices;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Resources;

public class ResourceDeviceReadingSubservice: IResourceDeviceReadingSubservice
{
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IRepository<ResourceDevice> resourceDeviceRepository;
  
    private readonly IRepository<MissionResourceDevice> missionResourceDeviceRepository;

    private readonly IRepository<Resource> resourceRepository;
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IRepository<ResourceGroupTemplateDevice> resourceGroupTemplateDeviceRepository;
    private readonly IRepository<CommunicationDevice> communicationDeviceRepository;


    public ResourceDeviceReadingSubservice(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IRepository<ResourceDevice> resourceDeviceRepository,
        IRepository<Resource> resourceRepository, 
        IRepository<MissionResource> missionResourceRepository,
        IRepository<ResourceGroupTemplateDevice> resourceGroupTemplateDeviceRepository, 
        IRepository<MissionResourceDevice> missionResourceDeviceRepository, 
        IRepository<CommunicationDevice> communicationDeviceRepository)
    {
        this.dataContextProvider = dataContextProvider;
        this.resourceDeviceRepository = resourceDeviceRepository;
        this.resourceRepository = resourceRepository;
        this.missionResourceRepository = missionResourceRepository;
        this.resourceGroupTemplateDeviceRepository = resourceGroupTemplateDeviceRepository;
        this.missionResourceDeviceRepository = missionResourceDeviceRepository;
        this.communicationDeviceRepository = communicationDeviceRepository;
    }
    
    /// <summary>
    /// Resolves a monitoring id to its permanently assigned resource, or null when no device row
    /// matches or the row has no ResourceId; the OPTA comes from the device row, not the resource,
    /// and with several matching rows the unordered first one wins.
    /// </summary>
    public async Task<ResourceUsingDeviceContract> GetResourceUsingDeviceByMonitorigId(string monitoringId)
    {
        var resourceDevice = await resourceDeviceRepository.GetMany(d => d.MonitoringId == monitoringId)
            .Include(r => r.Resource)
            .FirstOrDefaultAsync();
        // The ResourceId check must come first, since the initializer below dereferences the
        // loaded Resource.
        if (resourceDevice == null || !resourceDevice.ResourceId.HasValue)
        {
            return null;
        }
        return new ResourceUsingDeviceContract
        {
            ResourceId = resourceDevice.Resource.Id,
            Symbol = resourceDevice.Resource.SymbolId,
            Name = resourceDevice.Resource.Name,
            RadioCall = resourceDevice.Resource.RadioCall,
            Opta = resourceDevice.OPTA
        };
    }

    /// <summary>
    /// Merges the device's permanent links with the resource ids of active mission resources whose
    /// mission devices carry the monitoring id, widening to whole groups when one of them leads a
    /// group.
    /// </summary>
    public async Task<ResourcesByMonitoringIdContract> GetResourceIdByMonitoringId(string monitoringId)
    {
        var resourceDevice = await resourceDeviceRepository.GetFirstOrDefaultAsync(x => x.MonitoringId == monitoringId);
        var missionResourcesUsingDevice = await missionResourceRepository.GetMany(x =>
            x.MissionResourceDevices.Any(d => d.MonitoringId == monitoringId)
            && x.DeleteDate == null
            && x.ResourceMissionStatusEnum != ResourceMissionStatusEnum.Available
            && x.Mission.MissionState != MissionStateEnum.Finished
            && x.Mission.EndDate == null
            && x.Mission.DeleteDate == null,
            nameof(MissionResource.MissionResourceDevices), nameof(MissionResource.Mission))
            .ToListAsync();

        // Duplicates stay in this list unless the group branch runs, because Union there removes
        // them.
        var resources = missionResourcesUsingDevice.Select(x => x.ResourceId).ToList();

        if (missionResourcesUsingDevice.Any(x => x.IsGroupLeadingResource))
        {
            // Leaders without a GroupingMissionResourceId are skipped, so this list never holds
            // null and can be empty even inside this branch.
            var leaderGroupIds = missionResourcesUsingDevice.Where(x=>x.IsGroupLeadingResource && x.GroupingMissionResourceId.HasValue)
                .Select(x => x.GroupingMissionResourceId)
                .Distinct()
                .ToList();

            // Loads every active member of the leaders' groups, the leaders included.
            var groupedResources = await missionResourceRepository.GetMany(
                x => leaderGroupIds.Contains(x.GroupingMissionResourceId) 
                     && x.DeleteDate == null
                     && x.ResourceMissionStatusEnum != ResourceMissionStatusEnum.Available
                     && x.Mission.MissionState != MissionStateEnum.Finished
                     && x.Mission.EndDate == null
                     && x.Mission.DeleteDate == null,
                nameof(MissionResource.MissionResourceDevices), nameof(MissionResource.Mission))
                .Select(x => new { x.ResourceId, x.GroupingMissionResourceId })
                .ToListAsync();

            // Holds only those grouping ids that still have an active member, a subset of
            // leaderGroupIds.
            var groupingMissionResourceIds = groupedResources
                .Where(x => x.GroupingMissionResourceId.HasValue)
                .Select(x => x.GroupingMissionResourceId)
                .Distinct()
                .ToList();

            // Adds the grouping mission resources' own resource ids; this query runs synchronously
            // and applies no deleted or status filter.
            var groupingMissionResources = missionResourceRepository.GetMany(x => groupingMissionResourceIds.Contains(x.Id))
                .Select(x => x.ResourceId).ToList();

            // Example: device on leader L of group G with members A and B gives {L} then {L, A, B}
            // then {L, A, B, G's resource}.
            resources = resources.Union(groupedResources.Select(x => x.ResourceId)).Union(groupingMissionResources).ToList();
        }

        // The all-null contract is returned only when nothing at all matched; if a device row
        // exists, an empty list is passed instead of null.
        if (resourceDevice == null && resources.Count == 0)
        {
            return new ResourcesByMonitoringIdContract(null, null, null, null);
        }

        return new ResourcesByMonitoringIdContract(
            resourceDevice?.ResourceId,
            resourceDevice?.SingleMissionResourceId,
            resourceDevice?.GroupingResourceId,
            resources);
    }

    /// <summary>
    /// The device's permanent assignment and the resources of the mission whose devices carry the
    /// monitoring id; excludeId leaves that resource out of both.
    /// </summary>
    public async Task<ResourceDeviceUsagesContract> GetDeviceUsagesByMonitoringId(Guid missionId, string monitoringId, Guid? excludeId)
    {
        // A device row whose ResourceId equals excludeId is skipped, so another row with the same
        // monitoring id may be returned.
        var resourceDevice = await resourceDeviceRepository.GetFirstOrDefaultAsync(x => x.MonitoringId == monitoringId && x.ResourceId != excludeId);

        // Unlike the other mission queries, this one applies no status or mission-state filter, so
        // Available resources are included; each entry's OPTA is that of its first mission device
        // with this monitoring id.
        var resources = await missionResourceRepository.GetMany(x =>
                x.MissionId == missionId
                && x.DeleteDate == null
                && x.ResourceId != excludeId
                && x.MissionResourceDevices.Any(d => d.MonitoringId == monitoringId))
            .Select(x => new ResourceUsingDeviceContract
            {
                ResourceId = x.ResourceId,
                Symbol = x.Resource.SymbolId,
                Name = x.Resource.Name,
                RadioCall = x.Resource.RadioCall,
                Opta = x.MissionResourceDevices.Where(d => d.MonitoringId == monitoringId).Select(d => d.OPTA).FirstOrDefault()
            })
            .ToListAsync();

        // Without a matching device row the permanent fields are null while the mission resources
        // are still returned.
        return new ResourceDeviceUsagesContract
        {
            ResourceId = resourceDevice?.ResourceId,
            SingleMissionResourceId = resourceDevice?.SingleMissionResourceId,
            GroupingResourceId = resourceDevice?.GroupingResourceId,
            MonitoringId = monitoringId,
            OPTA = resourceDevice?.OPTA,
            Resources = resources
        };
    }

    /// <summary>
    /// Lists the permanent devices of one resource, tagged with the ResourceId connection type; the
    /// projection runs in the database because the helper returns an unexecuted query.
    /// </summary>
    public async Task<List<ResourceDeviceContract>> GetDevicesByResourceId(Guid resourceId)
    {
        return await GetResourceDevicesByResourceId(resourceId)
            .Select(device => new ResourceDeviceContract
            (
                device.Id,
                device.MonitoringId,
                device.OPTA,
                resourceId,
                ResourceDeviceConnectionType.ResourceId 
            )).ToListAsync();
    }

    /// <summary>
    /// Filters by MissionResourceId, so the argument must be a mission resource id; the query runs
    /// synchronously.
    /// </summary>
    public async Task<List<ResourceDeviceContract>> GetMissionResourceDevices(Guid resourceId)
    {
        var query = missionResourceDeviceRepository.GetMany(x => x.MissionResourceId == resourceId);
        return query
            .Select(x => new ResourceDeviceContract(x)).ToList();
    }

    /// <summary>
    /// Without a mission, checks permanent devices assigned to some resource; with one, checks
    /// active mission resources of that mission. Only the argument is trimmed, so stored values are
    /// compared as stored.
    /// </summary>
    public async Task<bool> IsOptaAlreadyUsed(string opta, Guid? missionId, Guid? excludeResourceId)
    {
        if (!missionId.HasValue)
        {
            return await resourceDeviceRepository.AnyAsync(d =>
                d.OPTA == opta.Trim()
                && d.ResourceId.HasValue
                && d.ResourceId != excludeResourceId);
        }
      return   missionResourceRepository.GetMany(x =>
                    x.MissionId == missionId
                    && x.MissionResourceDevices.Any(d => d.OPTA == opta.Trim())
                    && x.ResourceId != excludeResourceId
                    && x.DeleteDate == null
                    && x.ResourceMissionStatusEnum != ResourceMissionStatusEnum.Available,
                nameof(MissionResource.MissionResourceDevices))
                .Any();
    }

    /// <summary>
    /// Returns the devices linked to a group template, with the device's own ResourceId, which may
    /// be null, and the GroupingResourceId connection type.
    /// </summary>
    public async Task<List<ResourceDeviceContract>> GetDevicesByResourceGroupTemplateId(Guid resourceGroupTemplateId)
    {
        return await resourceGroupTemplateDeviceRepository.GetAll().Where(r=>r.ResourceGroupTemplateId == resourceGroupTemplateId).Select(x => x.ResourceDevice)
            .Select(device => new ResourceDeviceContract
            (
                device.Id,
                device.MonitoringId,
                device.OPTA,
                device.ResourceId
                , ResourceDeviceConnectionType.GroupingResourceId
            )).ToListAsync();
    }

    /// <summary>
    /// Returns a query rather than a list so callers can add projections before execution.
    /// </summary>
    private IQueryable<ResourceDevice> GetResourceDevicesByResourceId(Guid resourceId)
    {
        var query = resourceDeviceRepository.GetAll().Where(f => f.ResourceId == resourceId);
        return query;
    }

    /// <summary>
    /// Matches a device linked to the id through any one of its three link columns.
    /// </summary>
    private IQueryable<ResourceDevice> GetMissionResourceDevicesQuery(Guid resourceId)
    {
        var query = resourceDeviceRepository.GetAll().Where(f => f.ResourceId == resourceId || f.SingleMissionResourceId == resourceId || f.GroupingResourceId == resourceId );
        return query;
    }

    /// <summary>
    /// Maps each assigned device's monitoring id to its resource; ToDictionaryAsync throws if two
    /// assigned devices share a monitoring id.
    /// </summary>
    public async Task<Dictionary<string, Guid>> GetMonitoringIdWithResourceId()
    {
        return await resourceDeviceRepository.GetMany(x => x.ResourceId.HasValue).ToDictionaryAsync(
            x => x.MonitoringId,
            y => y.ResourceId.Value
        );
    }
    
    public async Task<List<CommunicationDeviceContract>> GetUnusedDevicesForMission(
        Guid missionId,
        Guid? includeResourceId)
    {
        // Collects monitoring ids held by active mission resources of the mission; the mission
        // resource whose Id equals includeResourceId is left out, so its devices show as free
        // again.
        var usedDevices = await missionResourceRepository.GetMany(x =>
            x.MissionId == missionId &&
            x.MissionResourceDevices.Any() &&
            x.DeleteDate == null &&
            x.ResourceMissionStatusEnum != ResourceMissionStatusEnum.Available &&
            (!includeResourceId.HasValue || x.Id != includeResourceId.Value),
            nameof(MissionResource.MissionResourceDevices))
            .SelectMany(x => x.MissionResourceDevices.Select(d => d.MonitoringId.Trim()))
            .ToListAsync();

        // Both sides are trimmed, so ids differing only by surrounding whitespace count as the
        // same device; the result is sorted by monitoring id.
        return await communicationDeviceRepository.GetMany(x => !usedDevices.Contains(x.MonitoringId.Trim()))
            .Select(x => new CommunicationDeviceContract
            {
                Id = x.Id,
                MonitoringId = x.MonitoringId,
                OPTA = x.OPTA,
                Description = x.Description
            })
            .OrderBy(x => x.MonitoringId)
            .ToListAsync();
    }
    
    /// <summary>
    /// Returns the mission devices of the first non-deleted leader in the given group, or an empty
    /// list when the group has no such leader.
    /// </summary>
    public List<ResourceDeviceContract>? GetGroupLeaderDevices(Guid missionResourceId)
    {
        var resourceDevices = missionResourceRepository.GetFirstOrDefault(x =>
                x.GroupingMissionResourceId == missionResourceId
                && x.DeleteDate == null
                && x.IsGroupLeadingResource,
            nameof(MissionResource.MissionResourceDevices));

        if (resourceDevices is not null)
            return resourceDevices?.MissionResourceDevices.Select(x => new ResourceDeviceContract(x)).ToList();
        else return new List<ResourceDeviceContract>();
    }
}
