/*
 * Answers read-only queries about resources in missions: status-grouped lists with staff totals,
 * map markers, single-resource details, usage in other missions, preconfigured resources that can
 * still be added, and paged pickers. The main list path runs GetMissionResources to build one
 * IQueryable. FilterByResourceService, FilterByResourceMissionStatusAndOrganogramArea,
 * FilterByQuery, FilterByDoctor and FilterByTransport then narrow it in that order. The telemetry
 * service materializes the query into DTOs, which FillResourceWorkingStatus,
 * SetVictimsForResources and SetSubsectorsForResources then enrich. Public methods that chain
 * several queries open a shared data context scope first, so the nested repository and subservice
 * calls inside them work on one context. A partly shared mission limits results to the shared
 * organogram area and its descendants.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using MiviZo.Controllers.Mission;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Contracts.Mission.Resources;
using GetResourceContract = DomainServices.Contracts.Mission.Resources.GetResourceContract;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Symbols;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Licensing;
using Licensing.Helpers;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DomainServices.Services.Resources;
/// <summary>
/// Holds only readonly injected collaborators and keeps no per-call state in fields, so each result
/// depends on the arguments, the current session and the stored data.
/// </summary>
public class ResourceQueryingService : IResourceQueryingService
{
    /// <summary>
    /// Resolves organogram area trees; used for sector lists, share restrictions, and mapping
    /// subsectors to their parent sector.
    /// </summary>
    private readonly IResourceOrganogramSubservice resourceOrganogramSubservice;
    private readonly IRepository<OrganogramArea> organogramAreaRepository;
    private readonly IResourceFMSSubservice resourceFMSSubservice;
    /// <summary>
    /// Builds staff contracts both for one resource and for the summed staff of a status group.
    /// </summary>
    private readonly IResourceStaffSubservice resourceStaffCountSubservice;
    private readonly IRepository<MissionResource> missionResourceRepository;
    /// <summary>
    /// Used only by the single-resource GetUsageInformation, to widen the usage check to every
    /// member of a resource group template.
    /// </summary>
    private readonly IRepository<ResourceGroupTemplateMember> resourceGroupTemplateMembers;
    private readonly IRepository<Resource> resourceRepository;
    private readonly IRepository<ResourceStream> resourceStreamRepository;
    private readonly IRepository<Mission> missionRepository;
    private readonly IRepository<Victim> victimRepository;
    private readonly IRepository<Role> roleRepository;

    private readonly IMissionResourceActivityCalculator missionResourceActivityCalculator;
    private readonly IResourcePermissionService resourcePermissionService;
    private readonly ILicenseManager licenseManager;
    private readonly IMissionShareService missionShareService;
    private readonly IUserSessionManager userSessionManager;
    /// <summary>
    /// Creates shared scopes so that nested queries in one public call reuse the same data context
    /// until the scope is disposed.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IResourceTelemetryContractCreator resourceTelemetryContractCreator;
    private readonly IResourceTelemetryDataService resourceTelemetryDataService;
    private readonly IGetResourceMarkerContractCreator getResourceMarkerContractCreator;
    private readonly IMapSessionManager mapSessionManager;
    private readonly ISelectableSymbolService selectableSymbolService;
    /// <summary>
    /// Used only to fetch resource types for the cockpit contract.
    /// </summary>
    private readonly IResourceAuxiliaryDataService resourceSubservice;
    private readonly IMissionService missionService;
    public ResourceQueryingService(
        IResourceOrganogramSubservice resourceOrganogramSubservice,
        IRepository<ResourceGroupTemplateMember> resourceGroupTemplateMembers,
        IRepository<OrganogramArea> organogramAreaRepository,
        IResourceFMSSubservice resourceFMSSubservice,
        IResourceStaffSubservice resourceStaffCountSubservice,
        IRepository<MissionResource> missionResourceRepository,
        IRepository<Resource> resourceRepository,
        IRepository<ResourceStream> resourceStreamRepository,
        IRepository<Mission> missionRepository,
        IRepository<Victim> victimRepository,
        IRepository<Role> roleRepository,
        IMissionResourceActivityCalculator missionResourceActivityCalculator,
        IResourcePermissionService resourcePermissionService,
        IMissionShareService missionShareService,
        ILicenseManager licenseManager,
        IUserSessionManager userSessionManager,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IResourceTelemetryContractCreator resourceTelemetryContractCreator,
        IResourceTelemetryDataService resourceTelemetryDataService,
        IGetResourceMarkerContractCreator getResourceMarkerContractCreator,
        IMapSessionManager mapSessionManager,
        ISelectableSymbolService selectableSymbolService,
        IResourceAuxiliaryDataService resourceSubservice,
        IMissionService missionService)
    {
        // Plain assignments with no null checks, so a missing dependency only shows up when a
        // method first uses it.
        this.resourceGroupTemplateMembers = resourceGroupTemplateMembers;
        this.resourceOrganogramSubservice = resourceOrganogramSubservice;
        this.organogramAreaRepository = organogramAreaRepository;
        this.resourceFMSSubservice = resourceFMSSubservice;
        this.resourceStaffCountSubservice = resourceStaffCountSubservice;
        this.missionResourceRepository = missionResourceRepository;
        this.missionRepository = missionRepository;
        this.victimRepository = victimRepository;
        this.resourceRepository = resourceRepository;
        this.resourceStreamRepository = resourceStreamRepository;
        this.missionResourceActivityCalculator = missionResourceActivityCalculator;
        this.resourcePermissionService = resourcePermissionService;
        this.missionShareService = missionShareService;
        this.licenseManager = licenseManager;
        this.userSessionManager = userSessionManager;
        this.roleRepository = roleRepository;
        this.dataContextProvider = dataContextProvider;
        this.resourceTelemetryContractCreator = resourceTelemetryContractCreator;
        this.resourceTelemetryDataService = resourceTelemetryDataService;
        this.getResourceMarkerContractCreator = getResourceMarkerContractCreator;
        this.mapSessionManager = mapSessionManager;
        this.selectableSymbolService = selectableSymbolService;
        this.resourceSubservice = resourceSubservice;
        this.missionService = missionService;
    }

    /// <summary>
    /// Builds the full resource board for a mission: every status bucket with its resources and
    /// staff totals, plus the sector and staging areas, the status enumerations, permissions and
    /// details-view data.
    /// </summary>
    public async Task<GetResourceListContract> GetResources(GetResourceListSearchContract getResourceListSearchContract)
    {
        // The using declaration keeps the shared scope open until the method returns, so every
        // awaited query below, including the sector lookup and the mission service call, runs
        // inside it.
        using var resourcesDataContextScope = this.dataContextProvider.CreateSharedDataContextScope();
        var license = await this.licenseManager.GetLicense();
        var userSession = await this.userSessionManager.GetCurrentUserSession();
        // The share status is used twice: here to pick the department filter for organogram areas,
        // and again in GetResourceListByMissionId to restrict resources to the shared area
        // subtree.
        var shareStatus = await this.missionShareService.GetIsPartlySharedForCurrentUser(getResourceListSearchContract.MissionId);
        Guid? filterSharedDepartmentId;
        if (!shareStatus.IsPartlyShared)
        {
            filterSharedDepartmentId = null;
        }
        else
        {
            // For a partly shared mission, the sector and staging lists are narrowed to the
            // current user's department station.
            filterSharedDepartmentId = userSession.DepartmentStationId;
        }

        // Permissions are fetched before a default service is chosen, because
        // GetDefaultResourceService only picks among services the user can read.
        var resourceServiceTypePermissions =
            await resourcePermissionService.GetResourceServiceTypePermissions(
                getResourceListSearchContract);

        var requestedResourceService = getResourceListSearchContract.ResourceService;
        // requestedResourceService is only used to decide whether a default is needed. The
        // contract's own ResourceService stays null in the details view. Trace: IsDetailsView true
        // with no service gives a local value of All, skips the default, and passes null to the
        // filter, so no service filter applies and Service falls back to All.
        if (getResourceListSearchContract.IsDetailsView &&
            !getResourceListSearchContract.ResourceService.HasValue)
        {
            requestedResourceService = ResourceServicesEnum.All;
        }

        if (!requestedResourceService.HasValue)
        {
            // The chosen default is written back into the caller's search contract, so it flows
            // into the filter below and into the returned Service.
            getResourceListSearchContract.ResourceService = await GetDefaultResourceService(license, resourceServiceTypePermissions,
                userSession);
        }

        // AreaId and ResourceOrganogramFilterType are left unset here. When a status is given,
        // FilterByOrganogramArea therefore never runs and only the plain status filter applies;
        // without a status, the sector and staging filter applies.
        var resourceFilterContract = new ResourceFilterContract
        {
            MissionId = getResourceListSearchContract.MissionId,
            ResourceService = getResourceListSearchContract.ResourceService,
            ResourceMissionStatus = getResourceListSearchContract.ResourceMissionStatus,
            Query = getResourceListSearchContract.Query,
            StagingId = getResourceListSearchContract.StagingId,
            SectorFilterType = getResourceListSearchContract.SectorFilterType,
            StagingFilterType = getResourceListSearchContract.StagingFilterType,
            ShowDoctorResources = getResourceListSearchContract.ShowDoctorResources,
            ShowTransportResources = getResourceListSearchContract.ShowTransportResources,
            ShowSubsectorsResources = getResourceListSearchContract.ShowSubsectorsResources,
            isMultiMission = getResourceListSearchContract.IsMultiMission,
            SectorList = await GetFilterSectorList(getResourceListSearchContract.SectorId,
                getResourceListSearchContract.MissionId)
        };

        // All resources share one filtered query; they are split per status only after
        // materialization.
        var resources = await GetResourceListByMissionId(resourceFilterContract, shareStatus);

        // Only statuses that actually occur become keys. The dictionary helpers return empty
        // results for missing keys rather than throwing.
        var resourcesGroupedByStatus = resources.GroupBy(a => a.ResourceMissionStatus)
            .ToDictionary(a => a.Key, a => a.ToList());

        // Loads the mission's organogram areas that are not soft-deleted, so the sector and
        // staging lists can be built.
        var organogramAreas = await this.organogramAreaRepository.GetMany(o => o.MissionId == getResourceListSearchContract.MissionId && o.DeleteDate.HasValue == false).ToListAsync();

        // The Sector and Staging keys below are read with the indexer, which requires the
        // subservice to return both keys, even with empty lists; a missing key would throw
        // KeyNotFoundException.
        var filteredResourceOrganogramsAreasByTypes = resourceOrganogramSubservice.GetFilteredResourceOrganogramsAreasByTypes(organogramAreas, true, getResourceListSearchContract.ShowSubsectorsResources, filterSharedDepartmentId);

        var ContractData = new GetResourceListContract
        {
            AvailableResources = GetResourcesFromResourcesDictionary(resourcesGroupedByStatus, ResourceMissionStatusEnum.Available),
            StagingResources = GetResourcesFromResourcesDictionary(resourcesGroupedByStatus, ResourceMissionStatusEnum.Staging),
            MissionResources = GetResourcesFromResourcesDictionary(resourcesGroupedByStatus, ResourceMissionStatusEnum.Mission),
            FinishedResources = GetResourcesFromResourcesDictionary(resourcesGroupedByStatus, ResourceMissionStatusEnum.Finished),
            AvailableStaff = GetCalculatedStaffFromResourcesDictionary(resourcesGroupedByStatus, ResourceMissionStatusEnum.Available),
            FinishedStaff = GetCalculatedStaffFromResourcesDictionary(resourcesGroupedByStatus, ResourceMissionStatusEnum.Finished),
            MissionStaff = GetCalculatedStaffFromResourcesDictionary(resourcesGroupedByStatus, ResourceMissionStatusEnum.Mission),
            StagingStaff = GetCalculatedStaffFromResourcesDictionary(resourcesGroupedByStatus, ResourceMissionStatusEnum.Staging),
            Sectors = filteredResourceOrganogramsAreasByTypes[OrganogramAreaTypeEnum.Sector],
            Stagings = filteredResourceOrganogramsAreasByTypes[OrganogramAreaTypeEnum.Staging],
            Service =  getResourceListSearchContract.ResourceService ?? ResourceServicesEnum.All,
            MissionStatuses = Enum.GetValues(typeof(ResourceMissionStatusEnum)).Cast<ResourceMissionStatusEnum>()
                .Select(a => new ResourceMissionStatusResourceContract(a)).ToList(),
            FMSStatuses = Enum.GetValues(typeof(FMSResourceStatusEnum)).Cast<FMSResourceStatusEnum>()
                .Select(a => new EnumImageContract<FMSResourceStatusEnum>(a)).ToList(),
            FMSStatusesShouldChangeToPreviousValue = resourceFMSSubservice.FMSStatusesShouldChangeToPreviusValue(),
            ResourceServiceTypePermissions = resourceServiceTypePermissions,
            DetailsViewData = await missionService.GetResourcesFromMission(getResourceListSearchContract.MissionId, getResourceListSearchContract.IsMultiMission),
        };
        // Every status bucket is always present in the result, with an empty list and an empty
        // staff contract when no resource has that status.
        return ContractData;
    }
    /// <summary>
    /// Precedence of the default service: All when the license lacks multi-organization resources;
    /// else the current role's default if readable; else the license organization's service if
    /// readable; else the first readable service in helper order. With nothing readable,
    /// FirstOrDefault yields the enum's default value.
    /// </summary>
    private async Task<ResourceServicesEnum> GetDefaultResourceService(License license, List<ResourceServiceTypePermissionsContract> resourceServiceTypePermissions, UserSessionContract userSessionContract)
    {
        if (!license.Features.ResourcesMultiOrganization)
        {
            return ResourceServicesEnum.All;
        }

        // Only services with CanRead take part, and the helper fixes their order, which decides
        // the last fallback.
        var resourceServices = ResourceServicesEnumHelper.GetOrderedResourceServices(resourceServiceTypePermissions
            .Where(r => r.CanRead)
            .Select(r => r.ResourceService));

        if (userSessionContract.CurrentRoleId.HasValue)
        {
            // The role is looked up by the session's current role id. A missing role gives null
            // and falls through to the organization rule.
            var userRole = await roleRepository.GetMany(
                s => s.Id == userSessionContract.CurrentRoleId)
                    .FirstOrDefaultAsync();
            // The role default is ignored unless it is among the readable services, so a role
            // cannot default the user into a service they cannot read.
            if (userRole?.DefaultResourceService != null && resourceServices.Contains(userRole.DefaultResourceService.Value))
            {
                return userRole.DefaultResourceService.Value;
            }
        }

        if (license.Organization.HasValue)
        {
            // Maps the licensed organization to its service, which again must be readable before
            // it is used.
            var defaultResourceService = Licensing.Helpers.OrganizationEnumHelper.GetResourceServiceByOrganization(license.Organization.Value);
            if (resourceServices.Contains(defaultResourceService))
            {
                return defaultResourceService;
            }
        }

        return resourceServices.FirstOrDefault();
    }

    /// <summary>
    /// Returns one map marker, or null when nothing matches. Unlike GetResourcesForMap, an unknown
    /// geolocation support result (null) is treated as supporting geolocation instead of returning
    /// nothing.
    /// </summary>
    public async Task<ResourceMarkerDto> GetResourceMarkerById(Guid resourceId, Guid missionId, Guid mapId, bool isGroupingResource = false)
    {
        var isMapSupportingGeolocation = await this.mapSessionManager.CheckMapGeolocationSupportAsync(missionId, mapId) ?? true;
        // The default predicate matches the given id against MissionResource.ResourceId, combined
        // with the mission, active-resource and not-deleted conditions.
        Expression<Func<MissionResource, bool>> predicate = GetPredicateForMapMissionResources(missionId, ResourceServicesEnum.All, null, isMapSupportingGeolocation, resourceId);
        if(isGroupingResource)
        {
            // For a grouping resource, the same id is instead matched against
            // ResourceGroupTemplateId, and the ResourceId condition is dropped.
            predicate = GetPredicateForMapMissionResources(missionId, ResourceServicesEnum.All, null, isMapSupportingGeolocation, null, null, resourceId);
        }
        // The string include paths load stream URLs, the resource type, static marker positions
        // and SSR data in one query; FirstOrDefaultAsync keeps only the first match.
        var entity = await this.missionResourceRepository.GetAll("Resource.StreamInformation.Urls.VideoStreamUrl", "Resource.ResourceType", nameof(MissionResource.MissionResourceStaticMapMarkerPositions), nameof(MissionResource.MissionResourceSSRData))
            .Where(predicate)
            .FirstOrDefaultAsync();
        if (entity == null)
        {
            return null;
        }
        // Telemetry is keyed by the resource's TelemetryId. A null result leaves alarm state false
        // and the orientation values null below.
        var telemetryData = await this.resourceTelemetryDataService.GetResourceTelemetryData(entity.Resource.TelemetryId);

        // A mission resource without its own symbol gets the default symbol for its service type
        // on the loaded entity, before the DTO is built from it.
        if (entity.SymbolId == null)
        {
            var defaultSymbolId = await selectableSymbolService.GetDefaultResourceSymbolId(entity.Resource.ServiceType);
            entity.SymbolId = defaultSymbolId;
        }

        // Takes the first static marker position for this map that is not soft-deleted; null when
        // the marker has no fixed position on this map.
        var missionResourceStaticMapPosition = entity.MissionResourceStaticMapMarkerPositions
            .FirstOrDefault(x =>x.MapId == mapId && x.DeleteDate == null );

        // Passes the underlying resource id, because stream rows reference Resource, not
        // MissionResource.
        var hasStream = await this.HasStream(entity.ResourceId);

        return new ResourceMarkerDto(entity, missionResourceStaticMapPosition, telemetryData?.AlarmState ?? false, hasStream, telemetryData?.Roll, telemetryData?.Pitch, telemetryData?.Yaw, telemetryData?.TelemetryDataJson, isMapSupportingGeolocation);
    }

    /// <summary>
    /// True when any stream row of the resource has at least one URL entry that either has a
    /// non-blank Url or links a VideoStreamUrl whose Name does not start with the fixed prefix in
    /// the code. AnyAsync makes the query return only a boolean.
    /// </summary>
    private async Task<bool> HasStream(Guid resourceId)
    {
        var hasStreamTask = this.resourceStreamRepository
           .GetAll()
           .Include(rs => rs.Urls)
           .ThenInclude(url => url.VideoStreamUrl)
           .Where(rs => rs.ResourceId == resourceId)
           .Where(rs => rs.Urls.Any(url =>
           !string.IsNullOrWhiteSpace(url.Url)
           || (url.VideoStreamUrl != null && !url.VideoStreamUrl.Name.StartsWith("MACS"))))
           .AnyAsync();
        return await hasStreamTask;
    }

    /// <summary>
    /// Convenience overload that adds no extra predicate to the map query.
    /// </summary>
    public async Task<GetResourcesForMapContract> GetResourcesForMap(Guid missionId, ResourceServicesEnum serviceType, string phrase, Guid mapId)
        => await GetResourcesForMap(missionId, serviceType, phrase, mapId, null);

    /// <summary>
    /// Reuses the list path, adding a match on the mission resource Id. Returns null when it is not
    /// found or when the map's geolocation support is unknown, because the list is then empty.
    /// </summary>
    public async Task<GetResourceMarkerContract> GetResourceForMap(Guid missionId, Guid mapId, Guid missionResourceId)
    {
        var resources = await GetResourcesForMap(missionId, ResourceServicesEnum.All, string.Empty, mapId, m => m.Id == missionResourceId);
        return resources.Resources.FirstOrDefault();
    }

    /// <summary>
    /// Builds marker contracts for every active, non-deleted resource of the mission that matches
    /// the service type, the name phrase and the optional extra predicate, ordered by name.
    /// </summary>
    public async Task<GetResourcesForMapContract> GetResourcesForMap(Guid missionId, ResourceServicesEnum serviceType, string phrase, Guid mapId, Expression<Func<MissionResource, bool>> additionalPredicate = null)
    {
        var isMapSupportingGeolocation = await this.mapSessionManager.CheckMapGeolocationSupportAsync(missionId, mapId);
        // An unknown geolocation capability returns an empty marker list without querying
        // resources.
        if (!isMapSupportingGeolocation.HasValue)
        {
            return new GetResourcesForMapContract
            {
                Resources = Enumerable.Empty<GetResourceMarkerContract>()
            };
        }
        // Opened after the early return so the telemetry service and the contract creator share
        // one context while they enumerate the query.
        using var resourceDataContextScope = this.dataContextProvider.CreateSharedDataContextScope();
        var predicate = GetPredicateForMapMissionResources(missionId, serviceType, phrase, isMapSupportingGeolocation.Value, additionalPredicate: additionalPredicate);
        // The query is passed on unmaterialized; the telemetry service decides when it runs.
        // GroupingResource is included so markers can show grouping information.
        var resources = this.missionResourceRepository.GetMany(predicate)
                        .Include(x => x.Resource)
                        .ThenInclude(x => x.GroupingResource)
                        .OrderBy(x => x.Name);
        var resourcesDtos = await this.resourceTelemetryDataService.GetResourceMarkerDtos(resources, mapId, isMapSupportingGeolocation.Value);
        // Contract creation runs on the DTOs, after telemetry and map positions have been merged
        // in.
        var resourcesContracts = await this.getResourceMarkerContractCreator.Create(resourcesDtos);

        return new GetResourcesForMapContract
        {
            Resources = resourcesContracts,
        };
    }

    /// <summary>
    /// Lists preconfigured resources that can still be added to the mission, filtered by service
    /// and phrase.
    /// </summary>
    public async Task<IEnumerable<ResourceMainDataContract>> GetPreconfiguredResourcesForMap(Guid missionId, ResourceServicesEnum serviceType, string phrase) => await this.GetPreconfiguredResources(missionId, serviceType, phrase);

    /// <summary>
    /// Returns null when the resource is already active in the mission or is excluded by the
    /// preconfigured-resource predicate.
    /// </summary>
    public async Task<ResourceMainDataContract> GetPreconfiguredResourceForMap(Guid missionId, Guid resourceId) => (await this.GetPreconfiguredResources(missionId, ResourceServicesEnum.All, string.Empty, r => r.Id == resourceId)).FirstOrDefault();

    /// <summary>
    /// resourceId here is a MissionResource Id. Mission, area, resource and SSR data are included
    /// because the DTO, the health calculation and the map fields below read them.
    /// </summary>
    public async Task<GetResourceContract> GetResourceById(Guid resourceId)
    {
        var resource = await this.missionResourceRepository
            .GetMany(a => a.Id == resourceId)
            .Include(d => d.Mission)
            .Include(d => d.OrganogramArea)
            .Include(d => d.Resource)
            .Include(d => d.MissionResourceSSRData)
            .FirstOrDefaultAsync();
        // The same telemetry record feeds both the DTO and the separate telemetry contract.
        var telemetryData = await this.resourceTelemetryDataService.GetResourceTelemetryData(resource.Resource.TelemetryId);
        var telemetry = this.resourceTelemetryContractCreator.Create(resource.Resource.TelemetryId, telemetryData?.AlarmState ?? false, telemetryData?.Roll, telemetryData?.Pitch, telemetryData?.Yaw, telemetryData?.TelemetryDataJson);

        // The stream check is given the underlying resource id, which ResourceStream.ResourceId is
        // compared against.
        var hasStream = await this.HasStream(resource.ResourceId);
        // The DTO carries the durations and statuses that the health calculation needs.
        var resourceDto = new GetResourceDto(resource, telemetryData?.AlarmState ?? false, hasStream, telemetryData?.Roll, telemetryData?.Pitch, telemetryData?.Yaw, telemetryData?.TelemetryDataJson);
        // Combines the resource's activity timings with the mission's per-service maximum times.
        // The calculator needs both to judge whether the resource has exceeded its allowed time.
        var missionResourceActivity = new MissionResourceActivityDto()
        {
            MissionActivityDuration = resourceDto.MissionActivityDuration,
            MissionActivityBreakDuration = resourceDto.MissionActivityBreakDuration,
            MissionActivityStartDate = resourceDto.MissionActivityStartDate,
            ServiceType = resourceDto.ServiceType,
            ResourceMissionStatus = resourceDto.ResourceMissionStatus,
            ResourceWorkingStatus = resourceDto.ResourceWorkingStatus,
            MaxMissionTimeInMinutes = resourceDto.MaxMissionTimeInMinutes,
            MaxTimeArmyInMinutes = resource.Mission.MaxTimeArmyInMinutes,
            MaxTimeEMSInMinutes = resource.Mission.MaxTimeEMSInMinutes,
            MaxTimeFireInMinutes = resource.Mission.MaxTimeFireInMinutes,
            MaxTimeOtherInMinutes = resource.Mission.MaxTimeOtherInMinutes,
            MaxTimePoliceInMinutes = resource.Mission.MaxTimePoliceInMinutes,
            MaxTimeUsarInMinutes = resource.Mission.MaxTimeUsarInMinutes,
        };
        // Health status is set on the DTO after construction, so the staff contract built below
        // sees the finished DTO.
        resourceDto.ResourceHealthStatus = this.missionResourceActivityCalculator.CalculateResourceHealthStatus(missionResourceActivity);
        // Staff and the map position fields are added on top of what the constructor sets from the
        // DTO and telemetry.
        return new GetResourceContract(resourceDto, telemetry)
        {
            Staff = this.resourceStaffCountSubservice.GetResourceStaffContract(new GetResourceStaffDto(resourceDto)),
            MapLatitude = resource.Resource.MapLatitude,
            MapLongitude = resource.Resource.MapLongitude,
            MapAddress = resource.Resource.MapAddress
        };
    }

    /// <summary>
    /// Despite the name, returns the preconfigured resources that are not currently active in the
    /// mission, with no service or phrase filter.
    /// </summary>
    public async Task<List<ResourceMainDataContract>> GetResourcesByMissionId(Guid missionId) => await this.GetPreconfiguredResources(missionId);

    /// <summary>
    /// Lists the missions in which a resource, or any member of its group template, has a mission
    /// resource. The list skips missions whose type, category or ELS type is in the ignore lists,
    /// and it does not look at the DeleteDate of the mission resource.
    /// </summary>
    public async Task<GetResourceUsageContract> GetUsageInformation(Guid resourceId, Guid? resourceGroupTemplteId, Guid? execludedMissionId = null, Guid? currentMissionId = null)
    {
        Expression<Func<MissionResource, bool>> predicate = (mr) => mr.ResourceId == resourceId
            && !MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionTypes.Contains(mr.Mission.MissionType)
            && !MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionCategories.Contains(mr.Mission.MissionCategory)
            && !MissionCategoryAndTypeHelper.IgnoresResourceUsageELSMissionTypes.Contains(mr.Mission.ElsMissionType);

        // With a template id, the predicate is rebuilt to also accept any template member's
        // ResourceId; the ignore-list conditions stay the same.
        if (resourceGroupTemplteId != null)
        {
            // Member ids are loaded first so the list can be used in Contains inside the second
            // predicate.
            List<Guid> templatemembers = await this.resourceGroupTemplateMembers.GetMany(r => r.ResourceGroupTemplateId == resourceGroupTemplteId)
                .Select(x => x.ResourceId)
                .ToListAsync();
            predicate = (mr) => (mr.ResourceId == resourceId || templatemembers.Contains(mr.ResourceId))
                && !MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionTypes.Contains(mr.Mission.MissionType)
                && !MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionCategories.Contains(mr.Mission.MissionCategory)
                && !MissionCategoryAndTypeHelper.IgnoresResourceUsageELSMissionTypes.Contains(mr.Mission.ElsMissionType);
        }

        // Distinct runs over (MissionId, ResourceId, ResourceGroupTemplateId), so one mission can
        // appear more than once. Example: resource R and template member M both in mission X give
        // two entries for X.
        List<Mission> missions = await this.missionResourceRepository.GetMany(predicate)
            .Select(s => new
            {
                s.MissionId,
                s.ResourceId,
                s.ResourceGroupTemplateId
            }).Distinct()
            .Select(a => new Mission
            {
                Id = a.MissionId,
                MissionResources = new List<MissionResource>
                {
                    new()
                    {
                        // Each projected mission carries one placeholder mission resource holding
                        // the requested resourceId, not the matched row's id. An empty
                        // ResourceGroupTemplate only marks that a template was involved.
                        ResourceId = resourceId,
                        ResourceGroupTemplate = resourceGroupTemplteId != null
                        ? new ResourceGroupTemplate()
                        : null
                    }
                }
            })
            .ToListAsync();

        // Same projection as above, limited to missions whose EndDate is null.
        List<Mission> notActiveMissions = await this.missionResourceRepository.GetMany(predicate)
            .Where(r => r.Mission.EndDate == null)
            .Select(s => new
            {
                s.MissionId,
                s.ResourceId,
                s.ResourceGroupTemplateId
            }).Distinct()
            .Select(a => new Mission
            {
                Id = a.MissionId,
                MissionResources = new List<MissionResource>
                {
                    new()
                    {
                        ResourceId = resourceId,
                        ResourceGroupTemplate = resourceGroupTemplteId != null
                        ? new ResourceGroupTemplate()
                        : null
                    }
                }
            })
            .ToListAsync();

        // Guid.Empty is treated like null, so no mission is excluded.
        if (execludedMissionId != null && execludedMissionId != Guid.Empty)
        {
            missions = missions.Where(g => g.Id != execludedMissionId).ToList();
            notActiveMissions = notActiveMissions.Where(g => g.Id != execludedMissionId).ToList();
        }

        // The second list additionally drops currentMissionId when it is given; the first list
        // keeps it.
        return new GetResourceUsageContract
        {
            Missions = missions.Select(s => new Tuple<Mission, DepartmentStation>(s, s.MainDepartmentStation)).ToList(),
            NotActiveDepartments = currentMissionId != null ? notActiveMissions.Where(r => r.Id != currentMissionId).Select(s => new Tuple<Mission, DepartmentStation>(s, s.MainDepartmentStation)).ToList() : notActiveMissions.Select(s => new Tuple<Mission, DepartmentStation>(s, s.MainDepartmentStation)).ToList()
        };
    }

    /// <summary>
    /// Lists the mission's other top-level resources: not deleted, not inside a group, and not the
    /// one being edited. Nominal crew counts fall back from the mission-level maximum to the
    /// resource's nominal value, and actual counts default to 0.
    /// </summary>
    public async Task<List<NonGroupMissionResourcesContract>> GetEditFormMissionResourcesByMissionId(Guid missionId, Guid missionResourceId)
         => await this.missionResourceRepository
           .GetMany(a => a.MissionId == missionId && a.DeleteDate == null && a.GroupingMissionResourceId == null && a.Id != missionResourceId)
           .Include(r => r.Resource)
           .Select(r => new NonGroupMissionResourcesContract
           {
               Id = r.Id,
               MissionResourceId = r.Id,
               ResourceId = r.ResourceId,
               Name = r.Name,
               RadioCall = r.RadioCall,
               Symbol = r.SymbolId,
               ServiceType = r.Resource.ServiceType,
               FMSStatus = r.InMissionFMSStatusEnum,
               RadioChannel = r.Resource.RadioChannelId,
               ResourceType = r.Resource.ResourceTypeId,
               NominalCrewSize = new ResourceCrewSizeContract
               {
                   GroupLeaderCount = r.MaxGroupLeaderCount ?? r.Resource.NominalGroupLeaderCount,
                   ResourceLeaderCount = r.MaxResourceLeaderCount ?? r.Resource.NominalResourceLeaderCount,
                   SCBACount = r.MaxScbaCount ?? r.Resource.NominalScbaCount,
                   StaffCount = r.MaxStaffCount ?? r.Resource.NominalStaffCount
               },
               ResourceCrewSize = new ResourceCrewSizeContract
               {
                   GroupLeaderCount = r.ActualGroupLeaderCount ?? 0,
                   SCBACount = r.ActualScbaCount ?? 0,
                   StaffCount = r.ActualStaffCount ?? 0,
                   ResourceLeaderCount = r.ActualResourceLeaderCount ?? 0,
               },
               MissionStatus = r.ResourceMissionStatusEnum,
               WorkingStatus = GetWorkingStatusForNonGroupMissionResources(r)
           })
           .ToListAsync();

    /// <summary>
    /// A resource on Mission with a Defect working status is reported as Available; every other
    /// combination passes through. It is called in the final projection, which EF Core evaluates in
    /// memory for each fetched row.
    /// </summary>
    private static ResourceWorkingStatusEnum GetWorkingStatusForNonGroupMissionResources(MissionResource r)
        => r.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission && r.ResourceWorkingStatusEnum == ResourceWorkingStatusEnum.Defect
            ? ResourceWorkingStatusEnum.Available
            : r.ResourceWorkingStatusEnum;

    /// <summary>
    /// Unlike the edit-form list, this keeps grouping resources and the resources inside groups,
    /// exposing the grouping link so callers can rebuild the hierarchy.
    /// </summary>
    public async Task<List<MissionResourceMainDataContract>> GetMissionResourcesByMissionId(Guid missionId)
        => await this.missionResourceRepository
            .GetMany(a => a.MissionId == missionId && a.DeleteDate == null)
            .Include(r => r.Resource)
            .Select(a => new MissionResourceMainDataContract
            {
                IsGroupingResource = a.IsGroupingResource,
                Id = a.Id,
                GroupingResourceId = a.GroupingMissionResourceId,
                Name = a.Name,
                RadioCall = a.RadioCall,
                ResourceId = a.ResourceId,
                Symbol = a.SymbolId,
                ServiceType = a.Resource.ServiceType
            })
            .ToListAsync();

    /// <summary>
    /// Selects mission resources by organogram area only, with no mission or delete-date condition.
    /// The scope keeps the telemetry service's query on the shared context.
    /// </summary>
    public async Task<List<GetResourceContract>> GetResourcesByOrganogramId(Guid organogramId)
    {
        using var resourceDataContextScope = this.dataContextProvider.CreateSharedDataContextScope();
        var missionResources = this.missionResourceRepository.GetMany(a => a.OrganogramAreaId == organogramId);
        return (await this.resourceTelemetryDataService.GetResourceDtos(missionResources))
            .Select(r =>
            {
                // Telemetry values come already merged into each DTO, so no extra lookup happens
                // per resource.
                var telemetry = this.resourceTelemetryContractCreator.Create(r.TelemetryId, r.HasAlarmState, r.Roll, r.Pitch, r.Yaw, r.TelemetryDataJson);
                return new GetResourceContract(r, telemetry);
            })
            .ToList();
    }

    /// <summary>
    /// Loads the mission's top-level, non-deleted resources with their related data. ToList runs
    /// synchronously inside the async method, and AsNoTracking leaves the entities untracked.
    /// </summary>
    public async Task<GetResourcesForCockpitContract> GetResourcesForCockpit(Guid missionId)
    {
        using var resourceDataContextScope = this.dataContextProvider.CreateSharedDataContextScope();
        var resources = this.missionResourceRepository
            .GetMany(a => a.MissionId == missionId && a.GroupingMissionResourceId == null && a.DeleteDate == null)
            .Include(d => d.Resource)
            .Include(d => d.MissionResourceSSRData)
            .Include(d => d.RadioChannel)
            .Include(d => d.OrganogramArea)
            .AsQueryable()
            .AsNoTracking()
            .ToList();
        var resourceTypes = await this.resourceSubservice.GetResourcesTypes();
        return new GetResourcesForCockpitContract(resources, resourceTypes);
    }

    /// <summary>
    /// Returns one status bucket of the mission's resources together with its staff total.
    /// </summary>
    public async Task<GetResourceStatusListContract> GetResourcesByMissionStatus(
        GetResourceStatusSearchContract getResourceStatusSearchContract
        )
    {
        using var resourcesDataContextScope = this.dataContextProvider.CreateSharedDataContextScope();
        var resourceFilterContract = new ResourceFilterContract
        {
            MissionId = getResourceStatusSearchContract.MissionId,
            ResourceService = getResourceStatusSearchContract.ResourceService,
            ResourceMissionStatus = getResourceStatusSearchContract.ResourceMissionStatus,
            AreaId = getResourceStatusSearchContract.AreaId,
            ResourceOrganogramFilterType = getResourceStatusSearchContract.Type,
            Query = getResourceStatusSearchContract.Query,
            SectorList = await GetFilterSectorList(getResourceStatusSearchContract.AreaId,
                getResourceStatusSearchContract.MissionId),
            ShowDoctorResources = getResourceStatusSearchContract.ShowDoctorResources,
            ShowTransportResources = getResourceStatusSearchContract.ShowTransportResources,
            ShowSubsectorsResources = getResourceStatusSearchContract.ShowSubsectorsResources,
        };
        // The share status is fetched after the filter is built and only restricts the base query
        // inside GetResourceListByMissionId.
        var missionShare = await this.missionShareService.GetIsPartlySharedForCurrentUser(getResourceStatusSearchContract.MissionId);
        var resources = await GetResourceListByMissionId(resourceFilterContract, missionShare);

        var resourcesGroupedByStatus = resources.GroupBy(a => a.ResourceMissionStatus)
            .ToDictionary(a => a.Key, a => a.ToList());

        // ResourceMissionStatus must be set: .Value throws InvalidOperationException when it is
        // null. Because a status is always given here, the status and organogram-area filter path
        // is used.
        return new GetResourceStatusListContract
        {
            Resources = GetResourcesFromResourcesDictionary(resourcesGroupedByStatus,
                getResourceStatusSearchContract.ResourceMissionStatus.Value),
            Staff = GetCalculatedStaffFromResourcesDictionary(resourcesGroupedByStatus,
                getResourceStatusSearchContract.ResourceMissionStatus.Value)
        };
    }

    /// <summary>
    /// Checks names among non-deleted mission resources of active missions. excludeResourceId is
    /// compared with the MissionResource Id, and when it is null, no record is excluded.
    /// </summary>
    public async Task<bool> IsNameAndServiceTypeAlreadyUsed(string resourceName, ResourceServicesEnum serviceType, Guid? excludeResourceId) => await this.missionResourceRepository.AnyAsync(f => f.Name == resourceName && f.Resource.ServiceType == serviceType && f.DeleteDate == null && f.Mission.IsActive == true && f.Id != excludeResourceId);

    /// <summary>
    /// Every filter extends one IQueryable; the database is only hit when the telemetry service
    /// materializes it. The enrichment steps after that work on the in-memory DTO list.
    /// </summary>
    private async Task<List<GetResourceDto>> GetResourceListByMissionId(ResourceFilterContract resourceFilterContract, MissionPartlySharedContract shareConfiguration)
    {
        IQueryable<MissionResource> missionResources = await this.GetMissionResources(resourceFilterContract, shareConfiguration);
        var resourceQuery = this.FilterByResourceService(resourceFilterContract.ResourceService, missionResources);
        resourceQuery = this.FilterByResourceMissionStatusAndOrganogramArea(resourceFilterContract, resourceQuery);
        resourceQuery = this.FilterByQuery(resourceFilterContract.Query, resourceQuery);
        resourceQuery = this.FilterByDoctor(resourceFilterContract.ShowDoctorResources, resourceQuery);
        resourceQuery = this.FilterByTransport(resourceFilterContract.ShowTransportResources, resourceQuery);
        // The point where the query runs; from here on, resources are DTOs with telemetry merged.
        var res = await this.resourceTelemetryDataService.GetResourceDtos(resourceQuery);
        res = await this.FillResourceWorkingStatus(resourceFilterContract.MissionId, res);
        res = await SetVictimsForResources(resourceFilterContract, res);
        // Subsector relabelling comes last, so it overwrites area names the DTOs were built with.
        return await SetSubsectorsForResources(resourceFilterContract, res);
    }

    /// <summary>
    /// Builds the base query of top-level, non-deleted mission resources with their related data,
    /// then applies the share restriction.
    /// </summary>
    private async Task<IQueryable<MissionResource>> GetMissionResources(ResourceFilterContract resourceFilterContract, MissionPartlySharedContract shareConfiguration)
    {
        IQueryable<MissionResource> resources;
        // Multi-mission mode adds the direct child missions of the given mission; deeper
        // descendants are not followed.
        if (resourceFilterContract.isMultiMission)
        {
            var mission = await this.missionRepository.GetSingleByIdAsync(resourceFilterContract.MissionId);
            var missionIds = new List<Guid> { resourceFilterContract.MissionId };
            // A mission that is not found or has no loaded children leaves only the requested
            // mission id.
            if (mission?.ChildMissions != null)
                missionIds.AddRange(mission.ChildMissions.Select(x => x.Id));
            resources = this.missionResourceRepository.GetMany(a => missionIds.Contains(a.MissionId) && a.GroupingMissionResourceId == null && a.DeleteDate == null)
                .AsNoTracking()
                .AsQueryable()
                .Include(d => d.Resource)
                .Include(d => d.MissionResourceSSRData)
                .Include(d => d.RadioChannel)
                .Include(d => d.OrganogramArea);
        }
        else
        {
            resources = this.missionResourceRepository.GetMany(a => a.MissionId == resourceFilterContract.MissionId && a.GroupingMissionResourceId == null && a.DeleteDate == null)
                .AsNoTracking()
                .AsQueryable()
                .Include(d => d.Resource)
                .Include(d => d.MissionResourceSSRData)
                .Include(d => d.RadioChannel)
                .Include(d => d.OrganogramArea);
        }
        // For partly shared missions, only resources placed in the shared area or in one of its
        // descendants remain; resources with no area are dropped.
        if (shareConfiguration?.IsPartlyShared ?? false)
        {
            var organogramAreaIds = await this.resourceOrganogramSubservice.GetOrganogramAreaChildrenList(resourceFilterContract.MissionId, shareConfiguration.OrganogramAreaId.GetValueOrDefault());
            resources = resources.Where(r => r.OrganogramAreaId != null
                && (organogramAreaIds.Contains(r.OrganogramAreaId.Value) || r.OrganogramAreaId == shareConfiguration.OrganogramAreaId));
        }
        return resources;
    }
    /// <summary>
    /// Fills Victims only when doctor or transport resources are requested. One query loads every
    /// victim of the mission linked to a doctor or transport resource, and the matching then
    /// happens in memory.
    /// </summary>
    private async Task<List<GetResourceDto>> SetVictimsForResources(ResourceFilterContract resourceFilterContract, List<GetResourceDto> dtoResources)
    {
        if (resourceFilterContract.ShowDoctorResources || resourceFilterContract.ShowTransportResources)
        {
            var victims = await this.victimRepository
                .GetMany(v => v.MissionId == resourceFilterContract.MissionId &&
                    (v.TransportResourceId.HasValue || v.DoctorResourceId.HasValue))
                .Select(s => new
                {
                    s.TransportResourceId,
                    s.DoctorResourceId,
                    s.Number,
                })
                .ToListAsync();
            foreach (var resourceDto in dtoResources)
            {
                // Matches on the DTO Id against either link and joins the distinct victim numbers.
                // Example: victims 3 and 7 both linked to this resource give "3, 7". DTOs with no
                // match get an empty string.
                resourceDto.Victims = string.Join(", ", victims
                    .Where(s => s.DoctorResourceId == resourceDto.Id ||
                        s.TransportResourceId == resourceDto.Id)
                    .Select(s => s.Number)
                    .Distinct()
                    .ToList());
            }
        }
        return dtoResources;
    }

    /// <summary>
    /// Despite the name, sets ResourceHealthStatus for every DTO. The mission is loaded once and
    /// its limits are applied to all DTOs, including child-mission resources in multi-mission mode.
    /// </summary>
    private async Task<List<GetResourceDto>> FillResourceWorkingStatus(Guid missionId, List<GetResourceDto> resourceDtos)
    {
        var mission = await this.missionRepository.GetSingleAsync(m => m.Id == missionId);
        foreach (var resourceDto in resourceDtos)
        {
            var missionResourceActivity = new MissionResourceActivityDto()
            {
                MissionActivityDuration = resourceDto.MissionActivityDuration,
                MissionActivityBreakDuration = resourceDto.MissionActivityBreakDuration,
                MissionActivityStartDate = resourceDto.MissionActivityStartDate,
                ServiceType = resourceDto.ServiceType,
                ResourceMissionStatus = resourceDto.ResourceMissionStatus,
                ResourceWorkingStatus = resourceDto.ResourceWorkingStatus,
                MaxMissionTimeInMinutes = resourceDto.MaxMissionTimeInMinutes,
                MaxTimeArmyInMinutes = mission.MaxTimeArmyInMinutes,
                MaxTimeEMSInMinutes = mission.MaxTimeEMSInMinutes,
                MaxTimeFireInMinutes = mission.MaxTimeFireInMinutes,
                MaxTimeOtherInMinutes = mission.MaxTimeOtherInMinutes,
                MaxTimePoliceInMinutes = mission.MaxTimePoliceInMinutes,
                MaxTimeUsarInMinutes = mission.MaxTimeUsarInMinutes,
            };
            resourceDto.ResourceHealthStatus = this.missionResourceActivityCalculator.CalculateResourceHealthStatus(missionResourceActivity);
        }

        return resourceDtos;
    }

    /// <summary>
    /// With a status given, it filters by that status and optionally by organogram area. Without
    /// one, it uses the sector and staging rules, which keep all four statuses under different
    /// conditions.
    /// </summary>
    private IQueryable<MissionResource> FilterByResourceMissionStatusAndOrganogramArea(
        ResourceFilterContract resourceFilterContract, IQueryable<MissionResource> resources)
    {
        if (resourceFilterContract.ResourceMissionStatus.HasValue)
        {
            resources = FilterByResourceMissionStatus(resourceFilterContract, resources);
            if (resourceFilterContract.ResourceOrganogramFilterType.HasValue)
            {
                resources = FilterByOrganogramArea(resourceFilterContract, resources);
            }
        }
        else
        {
            resources = FilterBySectorAndStaging(resourceFilterContract, resources);
        }

        return resources;
    }

    /// <summary>
    /// Builds an OR of per-status clauses starting from False. Available and Finished rows always
    /// pass, Mission rows are limited by the sector settings and Staging rows by the staging
    /// settings. Any filter type value other than the three handled adds no clause, so rows of that
    /// status are dropped.
    /// </summary>
    private IQueryable<MissionResource> FilterBySectorAndStaging(ResourceFilterContract resourceFilterContract,
        IQueryable<MissionResource> resources)
    {
        var predicate = PredicateBuilder.Or<MissionResource>(PredicateBuilder.False<MissionResource>(),
            r => r.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Available ||
                 r.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Finished);
        // With an empty SectorList or no sector filter type, every Mission row passes.
        if (resourceFilterContract.SectorList.Any() && resourceFilterContract.SectorFilterType != null)
        {
            if (resourceFilterContract.SectorFilterType == ResourceOrganogramFilterTypeEnum.Area)
            {
                // Example: SectorList {A, A1} keeps Mission rows in A or A1 and drops those in B
                // or with no area.
                predicate = PredicateBuilder.Or<MissionResource>(predicate,
                    s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission &&
                         resourceFilterContract.SectorList.Contains(s.OrganogramAreaId.Value));
            }
            else if (resourceFilterContract.SectorFilterType == ResourceOrganogramFilterTypeEnum.MainAreaAndUndefined)
            {
                predicate = PredicateBuilder.Or<MissionResource>(predicate,
                    s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission &&
                         (resourceFilterContract.SectorList.Contains(s.OrganogramAreaId.Value) ||
                          s.OrganogramAreaId == null));
            }
            else if (resourceFilterContract.SectorFilterType == ResourceOrganogramFilterTypeEnum.Undefined)
            {
                predicate = PredicateBuilder.Or<MissionResource>(predicate,
                    s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission);
            }
        }
        else
        {
            predicate = PredicateBuilder.Or<MissionResource>(predicate,
                s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission);
        }

        // Staging uses the single StagingId, not a descendant list; without an id or a type, every
        // Staging row passes.
        if (resourceFilterContract.StagingId.HasValue &&
            resourceFilterContract.StagingFilterType != null)
        {
            if (resourceFilterContract.StagingFilterType == ResourceOrganogramFilterTypeEnum.Area)
            {
                predicate = PredicateBuilder.Or<MissionResource>(predicate,
                    s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Staging &&
                         s.OrganogramAreaId == resourceFilterContract.StagingId);
            }
            else if (resourceFilterContract.StagingFilterType == ResourceOrganogramFilterTypeEnum.MainAreaAndUndefined)
            {
                predicate = PredicateBuilder.Or<MissionResource>(predicate,
                    s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Staging &&
                         (s.OrganogramAreaId == resourceFilterContract.StagingId ||
                          s.OrganogramAreaId == null));
            }
            else if (resourceFilterContract.StagingFilterType == ResourceOrganogramFilterTypeEnum.Undefined)
            {
                predicate = PredicateBuilder.Or<MissionResource>(predicate,
                    s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Staging);
            }
        }
        else
        {
            predicate = PredicateBuilder.Or<MissionResource>(predicate,
                s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Staging);
        }

        // The combined predicate is applied as one Where clause.
        resources = resources.Where(predicate);
        return resources;
    }

    /// <summary>
    /// A null service or All leaves the query unchanged.
    /// </summary>
    private IQueryable<MissionResource> FilterByResourceService(
        ResourceServicesEnum? resourceService,
        IQueryable<MissionResource> resources)
    {
        if (resourceService.HasValue && resourceService.Value != ResourceServicesEnum.All)
        {
            resources = resources
                .Where(a => a.Resource.ServiceType == resourceService.Value);
        }

        return resources;
    }

    private IQueryable<MissionResource> FilterByResourceMissionStatus(
        ResourceFilterContract resourceFilterContract,
        IQueryable<MissionResource> resources)
    {
        // Both sides are cast to int? so the nullable status compares directly in the translated
        // query.
        resources = resources
            .Where(a =>
            (int?)a.ResourceMissionStatusEnum == (int?)resourceFilterContract.ResourceMissionStatus);
        return resources;
    }

    /// <summary>
    /// The status filter is repeated inside each branch. A null AreaId or filter type leaves the
    /// already status-filtered query unchanged.
    /// </summary>
    private IQueryable<MissionResource> FilterByOrganogramArea(ResourceFilterContract resourceFilterContract, IQueryable<MissionResource> resources)
    {
        var areaId = resourceFilterContract.AreaId;
        if (areaId != null && resourceFilterContract.ResourceOrganogramFilterType != null)
        {
            if (resourceFilterContract.ResourceOrganogramFilterType == ResourceOrganogramFilterTypeEnum.Area)
            {
                // Area filtering on Mission status uses SectorList, which holds the area and its
                // sector descendants; other statuses match AreaId exactly.
                if (resourceFilterContract.ResourceMissionStatus == ResourceMissionStatusEnum.Mission)
                {
                    resources = resources
                        .Where(s => (int?)s.ResourceMissionStatusEnum ==
                                       (int?)resourceFilterContract.ResourceMissionStatus &&
                                       resourceFilterContract.SectorList.Contains(s.OrganogramAreaId.Value));
                }
                else
                {
                    resources = resources
                        .Where(s => (int?)s.ResourceMissionStatusEnum ==
                                       (int?)resourceFilterContract.ResourceMissionStatus &&
                                       s.OrganogramAreaId == areaId);
                }
            }
            else if (resourceFilterContract.ResourceOrganogramFilterType ==
                     ResourceOrganogramFilterTypeEnum.MainAreaAndUndefined)
            {
                // Keeps rows in the area itself or with no area assigned.
                resources = resources
                    .Where(s => (int?)s.ResourceMissionStatusEnum ==
                                   (int?)resourceFilterContract.ResourceMissionStatus &&
                                   (s.OrganogramAreaId == areaId || s.OrganogramAreaId == null));
            }
            else if (resourceFilterContract.ResourceOrganogramFilterType ==
                     ResourceOrganogramFilterTypeEnum.Undefined)
            {
                resources = resources
                    .Where(s => (int?)s.ResourceMissionStatusEnum ==
                                   (int?)resourceFilterContract.ResourceMissionStatus);
            }
        }

        return resources;
    }

    private IQueryable<MissionResource> FilterByQuery(string query, IQueryable<MissionResource> resources)
    {
        if (!string.IsNullOrEmpty(query))
        {
            // Matches both ways. Example: query "HLF" matches name "HLF 20" because the name
            // contains the query, and query "HLF 20/1" matches name "HLF 20" because the query
            // contains the name.
            resources = resources.Where(s => s.Name.Contains(query) || query.Contains(s.Name));
        }

        return resources;
    }

    private IQueryable<MissionResource> FilterByDoctor(
        bool showDioctorResources,
        IQueryable<MissionResource> resources)
    {
        if (showDioctorResources)
        {
            // The flags narrow the list rather than widen it; with both doctor and transport set,
            // only rows that are both remain.
            resources = resources.Where(s => s.IsDoctorResource);
        }

        return resources;
    }

    private IQueryable<MissionResource> FilterByTransport(
        bool showTransportResources,
        IQueryable<MissionResource> resources)
    {
        if (showTransportResources)
        {
            resources = resources.Where(s => s.IsTransportResource);
        }

        return resources;
    }

    /// <summary>
    /// Turns one status bucket into contracts. Staging and Mission rows are sorted by area
    /// abbreviation, then area name, then leading resource first, then name; other statuses are
    /// sorted by name only.
    /// </summary>
    private List<GetResourceContract> GetResourcesFromResourcesDictionary(
        Dictionary<ResourceMissionStatusEnum, List<GetResourceDto>> resourcesDictionary,
        ResourceMissionStatusEnum key)
    {
        if (resourcesDictionary.ContainsKey(key))
        {
            var resources = resourcesDictionary[key];
            resources = key == ResourceMissionStatusEnum.Staging ||
                        key == ResourceMissionStatusEnum.Mission
                ? resources.OrderBy(o => o.OrganogramAreaAbbreviation)
                    .ThenBy(o => o.OrganogramAreaName)
                    .ThenByDescending(o => o.IsOrganogramLeadingResource)
                    .ThenBy(o => o.Name)
                    .ToList()
                : resources.OrderBy(o => o.Name).ToList();
            return resources.Select(a =>
                {
                    // Each contract gets its telemetry contract and its own staff contract built
                    // from the same DTO.
                    var telemetry = this.resourceTelemetryContractCreator.Create(a.TelemetryId, a.HasAlarmState, a.Roll, a.Pitch, a.Yaw, a.TelemetryDataJson);
                    return new GetResourceContract(a, telemetry)
                    {
                        Staff = this.resourceStaffCountSubservice.GetResourceStaffContract(new GetResourceStaffDto(a))
                    };
                })
                .ToList();
        }

        return new List<GetResourceContract>();
    }

    /// <summary>
    /// Sums staff across one status bucket; a status with no resources gives an empty staff
    /// contract.
    /// </summary>
    private ResourceStaffContract GetCalculatedStaffFromResourcesDictionary(
        Dictionary<ResourceMissionStatusEnum, List<GetResourceDto>> resourcesDictionary,
        ResourceMissionStatusEnum key)
    {
        if (resourcesDictionary.ContainsKey(key))
        {
            var resources = resourcesDictionary[key];
            var staff = resources.Select(s => new GetResourceStaffDto(s)).ToList();
            return this.resourceStaffCountSubservice.GetResourceListStaffContract(staff);
        }

        return new ResourceStaffContract();
    }

    /// <summary>
    /// Returns the selected sector plus its sector descendants, or an empty list when no sector is
    /// selected. Example: sector S with children S1 and S2 gives [S1, S2, S].
    /// </summary>
    private async Task<List<Guid>> GetFilterSectorList(Guid? sectorParentId, Guid missionId)
    {
        if (!sectorParentId.HasValue)
        {
            return new List<Guid>();
        }

        var sectors = await this.resourceOrganogramSubservice.GetOrganogramAreaChildrenList(missionId, sectorParentId.Value, OrganogramAreaTypeEnum.Sector);
        // The parent is added to the list returned by the subservice, so that list itself is
        // changed.
        sectors.Add(sectorParentId.Value);
        return sectors;
    }

    /// <summary>
    /// When subsectors are hidden, Mission resources in a subsector are shown under their parent
    /// sector's name and abbreviation. The tree maps each parent sector to its children.
    /// </summary>
    private async Task<List<GetResourceDto>> SetSubsectorsForResources(ResourceFilterContract resourceFilterContract,
        List<GetResourceDto> dtoResources)
    {
        if (!resourceFilterContract.ShowSubsectorsResources)
        {
            var orgranogramTree =
                await resourceOrganogramSubservice.GetOrganogramAreaParentWithChildrenCollection(
                    resourceFilterContract.MissionId,
                    OrganogramAreaTypeEnum.Sector);
            foreach (var resourceDto in dtoResources)
            {
                // Only Mission resources with an area are relabelled; others keep their own area
                // labels.
                if (resourceDto.ResourceMissionStatus != ResourceMissionStatusEnum.Mission ||
                    !resourceDto.AreaId.HasValue)
                {
                    continue;
                }

                var parent = orgranogramTree
                    .Where(s => s.Value.Any(o => o.Id == resourceDto.AreaId))
                    .Select(s => s.Key)
                    .FirstOrDefault();
                // Areas that appear in no parent's child list keep their own labels.
                if (parent != null)
                {
                    resourceDto.OrganogramAreaName = parent.Name;
                    resourceDto.OrganogramAreaAbbreviation = parent.Abbreviation;
                }
            }
        }

        return dtoResources;
    }
    /// <summary>
    /// When showIsUsedInOtherMission is false, MissionResourcesIdsUsedInOtherMission considers
    /// every mission resource, including deleted ones and those in ended missions.
    /// </summary>
    async Task<(List<ResourceMainDataContract> Resources, int Count)> GetResources(Expression<Func<Resource, bool>> condition, bool showIsUsedInOtherMission, int skip = 0, int take = -1)
    {
        // Kept as an unexecuted query so it becomes a correlated subquery in the projection below.
        var missionResources = this.missionResourceRepository.GetAll();
        var query = this.resourceRepository.GetMany(condition);

        if (showIsUsedInOtherMission)
        {
            // When usage elsewhere matters, only non-deleted mission resources of missions without
            // an EndDate count.
            missionResources = missionResources.Where(t => t.DeleteDate == null && t.Mission.EndDate == null);
        }

        // Default symbols keyed by service type, used when the resource type defines no symbol.
        var symbols = await this.selectableSymbolService.GetDefaultResourceSymbolsDict(true);

        // The total is counted before paging, so Count reflects every match. Example: 45 matches
        // with skip 20 and take 10 return rows 21–30 and Count 45.
        var count = await query.CountAsync();
        // A take of -1 means all rows; with no matches, this becomes Take(0) and returns an empty
        // list.
        if (take == -1) take = count;
        // Ordering by name before Skip keeps pages stable between calls.
        var data = await query
                    .OrderBy(o => o.Name)
                    .Skip(skip)
                    .Take(take)
                    .Select(s => new
                    {
                        ResourceId = s.Id,
                        MissionResourceIds = missionResources.Where(m => m.ResourceId == s.Id).Select(m => m.Id),
                        ResourceName = s.Name,
                        ResourceStationId = s.DepartmentId,
                        s.RadioChannelId,
                        s.ServiceType,
                        s.ResourceTypeId,
                        SymbolId = s.ResourceType.SymbolId,
                    }).ToListAsync();
        // The symbol comes from the resource type first, then from the service default, and stays
        // null if neither exists.
        var results = data.Select(a => new ResourceMainDataContract
        {
            Id = a.ResourceId,
            MissionResourcesIdsUsedInOtherMission = a.MissionResourceIds.ToList(),
            Name = a.ResourceName,
            DepartmentStationId = a.ResourceStationId,
            RadioChannel = a.RadioChannelId,
            ServiceType = a.ServiceType,
            ResourceType = a.ResourceTypeId,
            Symbol = a.SymbolId ?? symbols.GetValueOrDefault(a.ServiceType)?.Id,
        }).ToList();
        return (results, count);
    }

    /// <summary>
    /// Composes the map filter with AND: not deleted, in the mission, active resource, then an
    /// optional case-insensitive name phrase, a service other than All, a ResourceId, a
    /// ResourceGroupTemplateId and a caller predicate.
    /// </summary>
    private static Expression<Func<MissionResource, bool>> GetPredicateForMapMissionResources(Guid missionId, ResourceServicesEnum serviceType, string phrase, bool isMapSupportingGeolocation, Guid? resourceId = null, Expression<Func<MissionResource, bool>> additionalPredicate = null, Guid? groupingTemplateId = null)
    {
        Expression<Func<MissionResource, bool>> predicate = mr => mr.DeleteDate == null;
        predicate = PredicateBuilder.And<MissionResource>(
            PredicateBuilder.And<MissionResource>(predicate, mr => mr.MissionId == missionId),
            mr => mr.Resource.IsActive);

        if (!string.IsNullOrEmpty(phrase))
        {
            // Both sides are lower-cased so the match ignores case.
            predicate = PredicateBuilder.And<MissionResource>(predicate, resource => resource.Name.ToLower().Contains(phrase.ToLower()));
        }

        if (serviceType != ResourceServicesEnum.All)
        {
            predicate = PredicateBuilder.And<MissionResource>(predicate, mr => mr.Resource.ServiceType == serviceType);
        }

        if (resourceId.HasValue)
        {
            predicate = PredicateBuilder.And<MissionResource>(predicate, x => x.ResourceId == resourceId);
        }

        if (groupingTemplateId.HasValue)
        {
            predicate = PredicateBuilder.And<MissionResource>(predicate, x => x.ResourceGroupTemplateId == groupingTemplateId);
        }

        if (additionalPredicate != null)
        {
            predicate = PredicateBuilder.And<MissionResource>(predicate, additionalPredicate);
        }

        return predicate;
    }

    /// <summary>
    /// A resource qualifies when it is not deleted, not already in the mission, not a grouping or
    /// single-mission resource, and active; service and name filters are optional.
    /// </summary>
    private static Expression<Func<Resource, bool>> GetPredicateForPreconfiguredResourcesInMission(IEnumerable<Guid> existingInMissionResorcesIds, ResourceServicesEnum? serviceType = null, string searchPhrase = null)
    {
        Expression<Func<Resource, bool>> predicate = r => true;
        predicate = PredicateBuilder.And<Resource>(predicate, r => r.DeleteDate == null);
        predicate = PredicateBuilder.And<Resource>(predicate, r => !existingInMissionResorcesIds.Contains(r.Id));
        predicate = PredicateBuilder.And<Resource>(predicate, r => !r.IsGroupingResource);
        predicate = PredicateBuilder.And<Resource>(predicate, r => !r.IsSingleMissionResource);
        predicate = PredicateBuilder.And<Resource>(predicate, r => r.IsActive);

        if (serviceType.HasValue && serviceType.Value != ResourceServicesEnum.All)
        {
            predicate = PredicateBuilder.And<Resource>(predicate, r => r.ServiceType == serviceType.Value);
        }

        if (!string.IsNullOrEmpty(searchPhrase))
        {
            predicate = PredicateBuilder.And<Resource>(predicate, r => r.Name.ToLower().Contains(searchPhrase.ToLower()));
        }

        return predicate;
    }

    private async Task<List<ResourceMainDataContract>> GetPreconfiguredResources(Guid missionId, ResourceServicesEnum? serviceType = null, string searchPhrase = null, Expression<Func<Resource, bool>> additionalPredicate = null)
    {
        // Only mission resources that are not deleted, not Available and not Finished count as
        // already present. Example: a resource in the mission with working status Available is
        // still offered as preconfigured.
        var existingResourceIdsInMission = await this.missionResourceRepository
            .GetMany(r => r.MissionId == missionId
                && r.DeleteDate == null
                && r.ResourceWorkingStatusEnum != ResourceWorkingStatusEnum.Available
                && r.ResourceMissionStatusEnum != ResourceMissionStatusEnum.Finished)
            .Select(x => x.ResourceId)
            .ToArrayAsync();
        // The mission is needed to decide, from the ignore lists, whether usage in other missions
        // should be limited to running ones.
        var mission = await this.missionRepository.GetSingleByIdAsync(missionId);

        var predicateForPreconfiguredResources = GetPredicateForPreconfiguredResourcesInMission(existingResourceIdsInMission, serviceType, searchPhrase);
        if (additionalPredicate != null)
        {
            predicateForPreconfiguredResources = PredicateBuilder.And<Resource>(predicateForPreconfiguredResources, additionalPredicate);
        }

        // Passes true for showIsUsedInOtherMission unless the mission's type, category or ELS type
        // ignores resource usage; skip 0 and take -1 return every match.
        var res = await this.GetResources(predicateForPreconfiguredResources, !MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionTypes.Contains(mission.MissionType) && !MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionCategories.Contains(mission.MissionCategory) && !MissionCategoryAndTypeHelper.IgnoresResourceUsageELSMissionTypes.Contains(mission.ElsMissionType), 0, -1);
        return res.Resources;
    }

    /// <summary>
    /// For each given mission resource, reports its resource and the other missions it is used in,
    /// keeping only resources with at least one such mission.
    /// </summary>
    public async Task<List<Tuple<Resource, GetResourceUsageContract>>> GetUsageInformation(IEnumerable<Guid> missionResourceIds)
    {
        // Converted to an array once, so the Contains in the query translates to an IN list.
        var missionResourceIdsArray = missionResourceIds.ToArray();
        List<Tuple<Resource, GetResourceUsageContract>> res = new();
        var resourceAndMissions = this.missionResourceRepository
            .GetMany(mr => missionResourceIdsArray.Contains(mr.Id)
                && !MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionTypes.Contains(mr.Mission.MissionType)
                && !MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionCategories.Contains(mr.Mission.MissionCategory)
                && !MissionCategoryAndTypeHelper.IgnoresResourceUsageELSMissionTypes.Contains(mr.Mission.ElsMissionType))
            .Select(mr => new
            {
                MissionId = mr.MissionId,
                ResourceId = mr.ResourceId,
                ResourceGroupTemplateId = mr.ResourceGroupTemplateId,
            });

        // Each row triggers a resource lookup and a full usage query, so the cost grows with the
        // number of ids.
        foreach (var item in await resourceAndMissions.ToListAsync())
        {
            Resource resource = this.resourceRepository.GetFirstOrDefault(r => r.Id == item.ResourceId);

            // The row's own mission is passed as the excluded mission, so only usage elsewhere
            // remains.
            GetResourceUsageContract contract = await GetUsageInformation(item.ResourceId, item.ResourceGroupTemplateId, item.MissionId);

            // Resources whose usage list is empty after the exclusion are left out of the result.
            if (contract.Missions.Any())
            {
                res.Add(new Tuple<Resource, GetResourceUsageContract>(resource, contract));
            }
        }

        return res;
    }

    /// <summary>
    /// Pages through resources that can be added to the mission, with an optional name search and
    /// service filter; total count comes from before paging.
    /// </summary>
    public async Task<ResourcesPagedMainDataContract> GetPagedResources(GetResourceSearchContract resourceFilterContract)
    {
        var session = await userSessionManager.GetCurrentUserSession();
        // This excludes resources in any non-deleted mission resource of the requested mission
        // only.
        var existingResourceIdsInMission = await missionResourceRepository.GetMany(m => m.DeleteDate == null && m.MissionId == resourceFilterContract.MissionId).Select(m => m.ResourceId).ToArrayAsync();
        var mission = await missionRepository.GetSingleByIdAsync(resourceFilterContract.MissionId);
        // Also excludes resources whose service type is All, and requires the resource to be
        // active and not deleted.
        Expression<Func<Resource, bool>> predicate = (Resource r) => r.DeleteDate == null && !existingResourceIdsInMission.Contains(r.Id) && r.IsGroupingResource != true && r.IsSingleMissionResource != true && r.IsActive;
        predicate = PredicateBuilder.And<Resource>(predicate, (Resource r) => r.ServiceType != ResourceServicesEnum.All);
        if (!string.IsNullOrEmpty(resourceFilterContract.SearchText))
        {
            predicate = PredicateBuilder.And<Resource>(predicate, (Resource r) => r.Name.ToLower().Contains(resourceFilterContract.SearchText.ToLower()));
        }

        // A ServiceType of All means no service restriction.
        if (resourceFilterContract.ServiceType != ResourceServicesEnum.All)
        {
            predicate = PredicateBuilder.And<Resource>(predicate, (Resource r) => r.ServiceType == resourceFilterContract.ServiceType);
        }

        // Skip and Take come straight from the request; a Take of -1 returns all remaining rows.
        var result = await this.GetResources(predicate, !MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionTypes.Contains(mission.MissionType) && !MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionCategories.Contains(mission.MissionCategory) && !MissionCategoryAndTypeHelper.IgnoresResourceUsageELSMissionTypes.Contains(mission.ElsMissionType), resourceFilterContract.Skip, resourceFilterContract.Take);
        // IsWritePermited is set to true for every result.
        return new ResourcesPagedMainDataContract
        {
            Resources = result.Resources,
            TotalCount = result.Count,
            IsWritePermited = true
        };
    }
}
