/*
 * Maps REST API calls about grouping resources within a mission onto the mission resource domain
 * services and direct queries on the mission resource repository. Add and Update first resolve the
 * resource type and radio channel by name. They then build a domain input contract that marks the
 * resource as a grouping resource fed from an external FMS source and carries one device entry.
 * All three Get variants share one projection query scoped to a mission and optionally narrowed by
 * id or external id. The position and FMS status updates first look up a grouping mission resource
 * by its underlying resource id, then delegate to the GPS subservice or the mission resource
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.MissionResource;
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Interfaces;
using Common.Enums.EntityEnums;
using Contracts.Mission.Resources;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Mission.Resources.ResourceDevices;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Mission;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services;

/// <summary>
/// Holds no state of its own between calls; every method works only through the injected services
/// and repository.
/// </summary>
public class MissionResourceGroupRestApiService : IMissionResourceGroupRestApiService
{
    /// <summary>
    /// Used directly for reads, the external id uniqueness check and the grouping checks in the two
    /// partial updates, bypassing the domain services.
    /// </summary>
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IMissionResourceService missionResourceService;
    private readonly IRadioChannelService radioChannelService;
    private readonly IResourceTypeService resourceTypeService;
    /// <summary>
    /// Qualified with global:: because inside this namespace a bare Interfaces would resolve to
    /// MiviZo.RestApi.Interfaces, which is imported above.
    /// </summary>
    private readonly global::Interfaces.Resources.IResourceGPSPositionSubservice resourceGpsPositionSubservice;

    public MissionResourceGroupRestApiService(IRepository<MissionResource> missionResourceRepository,
        IMissionResourceService missionResourceService,
        IRadioChannelService radioChannelService,
        IResourceTypeService resourceTypeService,
        global::Interfaces.Resources.IResourceGPSPositionSubservice resourceGpsPositionSubservice)
    {
        this.missionResourceRepository = missionResourceRepository;
        this.radioChannelService = radioChannelService;
        this.resourceTypeService = resourceTypeService;
        this.missionResourceService = missionResourceService;
        this.resourceGpsPositionSubservice = resourceGpsPositionSubservice;
    }

    public async Task<AddOperationResultContract> Add(MissionResourceGroupRestApiContract contract, Guid missionId)
    {
        // The cast to ResourceServicesEnum converts by numeric value, so the API enum and the
        // domain enum must share underlying numbers. If this lookup yields null, ResourceType is
        // left null through the ?. below and the add still proceeds.
        var resourceType = await this.resourceTypeService.GetByTypeNameAndServiceType(contract.ResourceType, (ResourceServicesEnum)contract.ServiceType);
        // An unmatched channel name gives a null RadioChannel id through the ?. below rather than
        // stopping the add.
        var radioChannel = await this.radioChannelService.GetByChannelName(contract.RadioChannel);

        // Exactly one resource is sent, so the call creates a single group. Nullable crew counts
        // from the request fall back to 0 through GetValueOrDefault; for example, a missing
        // ActualScbaCount is stored as 0.
        var inputContract = new AddResourcesContract
        {
            IsFromAPI = true,
            MissionId = missionId,
            SkipUsageCheck = true,
            Resources = new List<AddResourceInputContract>
            {
                new AddResourceInputContract
                {
                    // The group is created with no members; membership is not set through this
                    // API.
                    Members = new List<ResourceGroupMemberInputContract>(),
                    IsGroupingResource = true,
                    FMSStatus = contract.FMSStatus,
                    ExternalId = contract.ExternalId,
                    ResourceFMSDataSource = ResourceDataSourceEnum.External,
                    Name = contract.Name,
                    RadioCall = contract.RadioCall,
                    RadioChannel = radioChannel?.Id,
                    ResourceCrewSize = new ActualResourceCrewSizeContract
                    {
                        GroupLeaderCount = contract.ActualGroupLeaderCount.GetValueOrDefault(),
                        SCBACount = contract.ActualScbaCount.GetValueOrDefault(),
                        StaffCount = contract.ActualStaffCount.GetValueOrDefault(),
                        ResourceLeaderCount = contract.ActualResourceLeaderCount.GetValueOrDefault()
                    },
                    ServiceType = (ResourceServicesEnum)contract.ServiceType,
                    ResourceType = resourceType?.Id,
                    Location = new LocationContract(contract.MapLatitude, contract.MapLongitude, contract.MapAddress),
                    MissionStatus = contract.ResourceMissionStatusEnum,
                    WorkingStatus = contract.ResourceWorkingStatusEnum,
                    Information = contract.Information,
                    ExternalTimestamp = contract.ExternalTimestamp,
                    MapPositionTimestamp = contract.MapPositionTimestamp,
                    FMSStatusTimestamp = contract.FMSStatusTimestamp,
                    Devices = new List<MissionResourceDeviceContract>
                    {
                        new ()
                        {
                            // A device entry is always included, even when both MonitoringId and
                            // OPTA are null in the request.
                            MonitoringId = contract.MonitoringId,
                            OPTA = contract.OPTA
                        }
                    }
                }
            }
        };

        var result = await this.missionResourceService.Add(inputContract);
        // Returns the first id the domain service reports, or its default if there is none, and
        // reports success as true with an empty message regardless of that list.
        return new AddOperationResultContract(result.Guids.FirstOrDefault(), true, "");
    }

    /// <summary>
    /// Returns every grouping resource of the mission, empty if there are none.
    /// </summary>
    public async Task<List<MissionResourceGroupRestApiContract>> Get(Guid missionId) => await this.GetMissionResourceGroupsForRestApi(missionId);

    /// <summary>
    /// Filters on the mission resource Id, not the underlying ResourceId, and yields null when
    /// nothing in the mission matches.
    /// </summary>
    public async Task<MissionResourceGroupRestApiContract> Get(Guid id, Guid missionId) => (await this.GetMissionResourceGroupsForRestApi(missionId, id)).FirstOrDefault();

    /// <summary>
    /// An empty or null externalId disables the external id filter, so the first grouping resource
    /// of the mission is returned instead of null.
    /// </summary>
    public async Task<MissionResourceGroupRestApiContract> GetByExternalId(string externalId, Guid missionId) => (await this.GetMissionResourceGroupsForRestApi(missionId, externalId: externalId)).FirstOrDefault();

    /// <summary>
    /// Resolves type and channel the same way as Add; unmatched names become null ids. ExternalId
    /// is not part of the edit contract, so it cannot be changed here.
    /// </summary>
    public async Task<OperationResultContract> Update(MissionResourceGroupRestApiContract contract, Guid id, Guid missionId)
    {
        var resourceType = await this.resourceTypeService.GetByTypeNameAndServiceType(contract.ResourceType, (ResourceServicesEnum)contract.ServiceType);
        var radioChannel = await this.radioChannelService.GetByChannelName(contract.RadioChannel);

        var editContract = new EditResourceInputContract
        {
            Id = id,
            IsGroupingResource = true,
            FMSStatus = contract.FMSStatus,
            ResourceFMSDataSource = ResourceDataSourceEnum.External,
            Name = contract.Name,
            RadioCall = contract.RadioCall,
            RadioChannel = radioChannel?.Id,
            ResourceCrewSize = new ActualResourceCrewSizeContract
            {
                GroupLeaderCount = contract.ActualGroupLeaderCount.GetValueOrDefault(),
                SCBACount = contract.ActualScbaCount.GetValueOrDefault(),
                StaffCount = contract.ActualStaffCount.GetValueOrDefault(),
                ResourceLeaderCount = contract.ActualResourceLeaderCount.GetValueOrDefault()
            },
            ServiceType = (ResourceServicesEnum)contract.ServiceType,
            ResourceType = resourceType?.Id,
            Location = new LocationContract(contract.MapLatitude, contract.MapLongitude, contract.MapAddress),
            MissionStatus = contract.ResourceMissionStatusEnum,
            WorkingStatus = contract.ResourceWorkingStatusEnum,
            Information = contract.Information,
            ExternalTimestamp = contract.ExternalTimestamp,
            MapPositionTimestamp = contract.MapPositionTimestamp,
            FMSStatusTimestamp = contract.FMSStatusTimestamp,
            Members = new List<EditResourceGroupMembersInputContract>(),
            Devices = new List<MissionResourceDeviceContract>
            {
                new()
                {
                    MonitoringId = contract.MonitoringId,
                    OPTA = contract.OPTA
                }
            }
        };

        // Only a ResourceAddEditResultEnum.Success result counts as success below; any other
        // result yields false with no message.
        var result = await this.missionResourceService.Edit(missionId, editContract, null, false, false);

        return new OperationResultContract
        {
            Success = result.Result == ResourceAddEditResultEnum.Success,
        };
    }
    
    /// <summary>
    /// The filters are composed onto one query and run together by ToListAsync. When id is null, or
    /// externalId is null or empty, that filter passes every row; for example, Get(missionId) with
    /// both unset returns all grouping resources of the mission. A missing channel maps to an empty
    /// string and a missing type to null. MonitoringId and OPTA come from the first device with no
    /// ordering, so with several devices which one is used is not fixed.
    /// </summary>
    public async Task<List<MissionResourceGroupRestApiContract>> GetMissionResourceGroupsForRestApi(Guid missionId, Guid? id = null,
        string? externalId = null) =>
        await this.missionResourceRepository.GetMany(r => r.MissionId == missionId && r.IsGroupingResource)
            .Where(r => !id.HasValue || r.Id == id.Value)
            .Where(r => string.IsNullOrEmpty(externalId) || r.Resource.ExternalId == externalId)
            .Select(s => new MissionResourceGroupRestApiContract
            {
                ActualGroupLeaderCount = s.ActualGroupLeaderCount,
                ActualScbaCount = s.ActualScbaCount,
                ActualStaffCount = s.ActualStaffCount,
                ActualResourceLeaderCount = s.ActualResourceLeaderCount,
                ExternalId = s.Resource.ExternalId,
                ExternalTimestamp = s.Resource.ExternalTimestamp,
                DateModified = s.DateModified,
                FMSStatus = s.InMissionFMSStatusEnum,
                FMSStatusTimestamp = s.InMissionFMSStatusDate,
                Information = s.Information,
                LicensePlate = s.Resource.LicensePlate,
                Id = s.Id,
                MapAddress = s.Resource.MapAddress,
                MapLatitude = s.Resource.MapLatitude,
                MapLongitude = s.Resource.MapLongitude,
                MapPositionTimestamp = s.Resource.MapPositionDate,
                MissionId = s.MissionId,
                Name = s.Name,
                RadioCall = s.RadioCall,
                RadioChannel = s.RadioChannel != null ? s.RadioChannel.Name : string.Empty,
                ResourceId = s.ResourceId,
                Station = s.Resource.Station,
                ResourceMissionStatusEnum = s.ResourceMissionStatusEnum,
                ResourceWorkingStatusEnum = s.ResourceWorkingStatusEnum,
                ResourceType = s.Resource.ResourceType != null ? s.Resource.ResourceType.Type : null,
                ServiceType = (RestApiResourceServicesEnum)s.Resource.ServiceType,
                MonitoringId = s.Resource.SingleMissionResourceDevices.Select(rd => rd.MonitoringId).FirstOrDefault(),
                OPTA = s.Resource.SingleMissionResourceDevices.Select(rd => rd.OPTA).FirstOrDefault()
            }).ToListAsync();

    /// <summary>
    /// Checks every mission resource in the mission, grouping or not, and returns true only when
    /// none carries this external id.
    /// </summary>
    public async Task<bool> IsExternalIdUnique(string externalId, Guid missionId) =>
        !await this.missionResourceRepository.AnyAsync(o => o.Resource.ExternalId == externalId && o.MissionId == missionId);

    /// <summary>
    /// Updates the GPS position of a group resource (MissionResource).
    /// </summary>
    /// <param name="contract">The position update contract with the resource GUID.</param>
    /// <returns>OperationResultContract indicating success or failure.</returns>
    public async Task<OperationResultContract> UpdateGroupPosition(UpdateGroupResourcePositionRequest contract)
    {
        // A request without a resource id fails at once with an empty message and touches nothing.
        if (!contract.ResourceId.HasValue)
        {
            return new OperationResultContract(false, "");
        }

        // Verify the resource is a group resource
        var missionResourceEntity = await this.missionResourceRepository.GetFirstOrDefaultAsync(
            mr => mr.ResourceId == contract.ResourceId.Value && mr.IsGroupingResource);

        // The lookup matches on the underlying ResourceId, not the mission resource Id used by
        // Get, and has no mission filter, so the first grouping match in any mission is used. No
        // match means failure.
        if (missionResourceEntity == null || !missionResourceEntity.IsGroupingResource)
        {
            return new OperationResultContract(false, "");
        }

        // The timestamp is taken from the server clock in UTC at the moment of the call, not from
        // the request.
        var changeContract = new global::Contracts.Mission.Resources.ChangeGPSPositionContract
        {
            ResourceId = contract.ResourceId.Value,
            Latitude = contract.Latitude,
            Longitude = contract.Longitude,
            DateModified = DateTime.UtcNow
        };

        // The change is tagged as coming from an external data source, matching the FMS data
        // source that Add and Update set.
        var result = await this.resourceGpsPositionSubservice.ChangeGPSPosition(
            changeContract,
            Common.Enums.EntityEnums.ResourceDataSourceEnum.External,
            false);

        // Only a Saved result counts as success; every other ResourceUpdateResultEnum value is
        // reported as failure.
        var success = result == ResourceUpdateResultEnum.Saved;
        return new OperationResultContract(success, "");
    }

    /// <summary>
    /// Updates the FMS status of a group resource (MissionResource).
    /// </summary>
    /// <param name="contract">The FMS status update contract with the resource GUID.</param>
    /// <returns>OperationResultContract indicating success or failure.</returns>
    public async Task<OperationResultContract> UpdateGroupFmsStatus(UpdateGroupFmsStatusRequest contract)
    {
        // Same guard as the position update: without a resource id nothing is read or changed.
        if (!contract.ResourceId.HasValue)
        {
            return new OperationResultContract(false, "");
        }

        // Verify the resource is a group resource and get its monitoring ID
        var missionResourceEntity = await this.missionResourceRepository
            .GetMany(mr => mr.ResourceId == contract.ResourceId.Value && mr.IsGroupingResource)
            .Include(mr => mr.MissionResourceDevices)
            .FirstOrDefaultAsync();
            
        // Fails when no grouping mission resource has this ResourceId.
        if (missionResourceEntity == null || !missionResourceEntity.IsGroupingResource)
        {
            return new OperationResultContract(false, "");
        }

        // Null when the group has no devices; otherwise the first loaded device's monitoring id,
        // with no ordering applied.
        var monitoringId = missionResourceEntity.MissionResourceDevices
            ?.FirstOrDefault()?.MonitoringId;

        // The assignment code is copied from the stored mission resource rather than taken from
        // the request, and the timestamp is the server's current UTC time.
        var changeContract = new DomainServices.Contracts.Mission.Resources.ChangeResourcesFMSContract
        {
            ResourceId = contract.ResourceId.Value,
            FMSStatus = contract.FMSStatus,
            Source = Common.Enums.EntityEnums.ResourceDataSourceEnum.External,
            MonitoringId = monitoringId,
            MissionAssignmentCode = missionResourceEntity.MissionAssignmentCode,
            DateModified = DateTime.UtcNow
        };

        var result = await this.missionResourceService.ChangeFMSStatus(changeContract, false);
        // Success here means ChangeFMSStatus returned any non-null result, unlike the position
        // update, which compares its result against ResourceUpdateResultEnum.Saved.
        var success = result != null;
        return new OperationResultContract(success, "");
    }
}
