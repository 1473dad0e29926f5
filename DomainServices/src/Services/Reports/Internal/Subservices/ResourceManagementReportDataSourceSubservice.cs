/*
 * Builds the data for a mission's resource management report. CreateReportDataSource checks print
 * permission and reads a mission id and a JSON search contract from the parameters. GetResources
 * then combines EF Core expression filters over mission resources: the mission and its child
 * missions, service type, name text, status, the transport flag, sector and staging rules, and
 * organogram area rules. Matching rows are projected into report items, grouped members are nested
 * under their grouping resource, and the result is split by status into four lists sorted by
 * service type and then by name. CreateReportDummyData returns generated data of the same shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Autofac;
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Common.Extensions;
using DevExpress.DataAccess.ObjectBinding;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace Services.Reports.Internal.Subservices;

/// <summary>
/// Report source that returns the resource lists of a mission, split into Available, Mission,
/// Staging and Finished.
/// </summary>
[HighlightedClass]
public class ResourceManagementReportDataSourceSubservice : ReportDataSourceSubservice<ResourceManagementReportDto>
{
    /// <summary>
    /// Queried with the composed filter to load the rows of the report.
    /// </summary>
    private readonly IRepository<MissionResource> missionResourceRepository;
    /// <summary>
    /// Used to load the requested mission together with its child missions, whose resources are
    /// also included.
    /// </summary>
    private readonly IRepository<Mission> missionRepository;

    public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Mission_Print;

    /// <summary>
    /// Written from the "missionid" parameter; the query itself takes its mission id from the
    /// search contract.
    /// </summary>
    private Guid missionId;
    private GetResourceListSearchContract searchContract;
    /// <summary>
    /// Expands a chosen sector into its subsector ids for the sector filter.
    /// </summary>
    private readonly IResourceOrganogramSubservice resourceOrganogramSubservice;
    
    /// <summary>
    /// With a null provider every field stays null. The mission repository is resolved with
    /// GetService and may be null if it is not registered, while the other two resolutions throw
    /// when their service is missing.
    /// </summary>
    public ResourceManagementReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
    {
        if (serviceProvider != null)
        {
            this.missionRepository = serviceProvider.GetService<IRepository<Mission>>();
            this.missionResourceRepository = serviceProvider.GetRequiredService<IRepository<MissionResource>>();
            this.resourceOrganogramSubservice = serviceProvider.GetRequiredService<IResourceOrganogramSubservice>();
        }
    }

    /// <summary>
    /// Throws ForbiddenOperationException when parameters are null or CanPrint fails. The keys are
    /// "missionid" (nameof lowered) and "searchcontract". A missing key throws
    /// KeyNotFoundException, and a malformed id throws FormatException from the Guid constructor.
    /// </summary>
    public override ResourceManagementReportDto CreateReportDataSource(Dictionary<string, string> parameters)
    {
        if (parameters != null)
        {
            if (CanPrint())
            {
                missionId = new Guid(parameters[nameof(missionId).ToLower()]);
                var searchContract = JsonConvert.DeserializeObject<GetResourceListSearchContract>(parameters["searchcontract"])!;

                // In details view an unset service becomes All, which GetResources treats the same
                // as no service filter.
                if (searchContract.IsDetailsView && !searchContract.ResourceService.HasValue)
                {
                    searchContract.ResourceService = ResourceServicesEnum.All;
                }

                // Blocks on the async query, so any exception reaches the caller wrapped in an
                // AggregateException.
                return GetResources(searchContract).Result;
            }
        }

        throw new ForbiddenOperationException();
    }

    /// <summary>
    /// Starts from an always-true predicate and narrows it only when both AreaId and the filter
    /// type are set; otherwise every row passes.
    /// </summary>
    private Expression<Func<MissionResource, bool>> FilterByOrganogramArea(ResourceFilterContract resourceFilterContract)
    {
        var filter = (Expression<Func<MissionResource, bool>>)(mr => true);

        if (resourceFilterContract.AreaId != null && resourceFilterContract.ResourceOrganogramFilterType != null)
        {
            if (resourceFilterContract.ResourceOrganogramFilterType == ResourceOrganogramFilterTypeEnum.Organogram)
            {
                // For the Mission status, Organogram mode accepts any area in SectorList, meaning
                // the chosen sector and its subsectors. Other statuses must match AreaId exactly.
                if (resourceFilterContract.ResourceMissionStatus == ResourceMissionStatusEnum.Mission)
                {
                    filter = filter.And(s =>
                        s.ResourceMissionStatusEnum == resourceFilterContract.ResourceMissionStatus
                        && resourceFilterContract.SectorList.Contains(s.OrganogramAreaId.Value));
                }
                else
                {
                    filter = filter.And(s =>
                        s.ResourceMissionStatusEnum == resourceFilterContract.ResourceMissionStatus
                        && s.OrganogramAreaId == resourceFilterContract.AreaId);
                }
            }
            else if (resourceFilterContract.ResourceOrganogramFilterType == ResourceOrganogramFilterTypeEnum.Area)
            {
                // Area mode keeps only rows with the requested status that have no organogram
                // area.
                filter = filter.And(s =>
                    s.ResourceMissionStatusEnum == resourceFilterContract.ResourceMissionStatus
                    && s.OrganogramAreaId == null);
            }
        }

        return filter;
    }

    /// <summary>
    /// Builds an OR of clauses: Available and Finished rows always pass, while Mission and Staging
    /// rows pass under their own sector or staging rule. Starting from False means only the OR'd
    /// clauses can accept a row. Example: Organogram sector mode with SectorList {S, Sub1} accepts
    /// a Mission row in Sub1 and rejects a Mission row with no area.
    /// </summary>
    private Expression<Func<MissionResource, bool>> FilterBySectorAndStaging(ResourceFilterContract resourceFilterContract)
    {
        // ALWAYS start with business rules
        Expression<Func<MissionResource, bool>> filter = PredicateBuilder.Or<MissionResource>(PredicateBuilder.False<MissionResource>(), r =>
            r.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Available || r.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Finished);

        // Filter by SectorList
        if (resourceFilterContract.SectorList.Any() && resourceFilterContract.SectorFilterType.HasValue)
        {
            // Mission rows are restricted only when a sector was chosen (non-empty list) and a
            // mode is given.
            if (resourceFilterContract.SectorFilterType == ResourceOrganogramFilterTypeEnum.Organogram)
            {
                filter = filter.Or(s =>
                    s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission
                    && resourceFilterContract.SectorList.Contains(s.OrganogramAreaId.Value)
                );
            }
            else if (resourceFilterContract.SectorFilterType == ResourceOrganogramFilterTypeEnum.Area)
            {
                filter = filter.Or(s =>
                    s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission
                    && s.OrganogramAreaId == null
                );
            }
            else
            {
                // A mode value other than Organogram or Area accepts every Mission row.
                filter = filter.Or(s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission);
            }
        }
        else
        {
            // With no sector or no mode, every Mission row passes.
            filter = filter.Or(s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission);
        }

        // Filter by StagingId
        if (resourceFilterContract.StagingId != null && resourceFilterContract.StagingFilterType.HasValue)
        {
            // Staging matching is exact against StagingId, with no subsector expansion.
            if (resourceFilterContract.StagingFilterType == ResourceOrganogramFilterTypeEnum.Organogram)
            {
                filter = filter.Or(s =>
                    s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Staging
                    && s.OrganogramAreaId == resourceFilterContract.StagingId
                );
            }
            else if (resourceFilterContract.StagingFilterType == ResourceOrganogramFilterTypeEnum.Area)
            {
                filter = filter.Or(s =>
                    s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Staging
                    && s.OrganogramAreaId == null
                );
            }
            else
            {
                filter = filter.Or(s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Staging);
            }
        }
        else
        {
            // With no staging id or no mode, every Staging row passes.
            filter = filter.Or(s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Staging);
        }
        
        return filter;
    }

    /// <summary>
    /// ANDs every clause onto a base that excludes soft-deleted rows, so each added condition can
    /// only narrow the result.
    /// </summary>
    private async Task<ResourceManagementReportDto> GetResources(GetResourceListSearchContract getResourceListSearchContract)
    {
        Expression<Func<MissionResource, bool>> filter = mr => mr.DeleteDate == null;

        // Sets the inherited Mission property. The code expects the mission to exist, because the
        // next lines read its ChildMissions.
        Mission = missionRepository.GetAll()
            .Include(q => q.ChildMissions)
            .Where(m => m.Id == getResourceListSearchContract.MissionId)
            .FirstOrDefault();

        var missionIds = new List<Guid>
        {
            getResourceListSearchContract.MissionId
        };
        // Resources of child missions are reported together with those of the parent.
        missionIds.AddRange(Mission.ChildMissions?.Select(cm => cm.Id));

        // The captured list is translated by the query provider into a set-membership test on
        // MissionId.
        filter = filter.And(mr => missionIds.Contains(mr.MissionId));

        // Property pattern: applies only when a service is set and it is not All.
        if (getResourceListSearchContract is { ResourceService: not null, ResourceService: not ResourceServicesEnum.All })
        {
            // Both sides are cast to nullable int so the entity's enum and the contract's enum can
            // be compared.
            filter = filter.And(a => (int?)a.Resource.ServiceType == (int?)getResourceListSearchContract.ResourceService);
        }

        if (!string.IsNullOrEmpty(getResourceListSearchContract.Query))
        {
            // Matches in both directions. With query "Truck 12", a resource named "Truck 1"
            // matches because the query contains the name, and "Truck 12A" matches because the
            // name contains the query.
            filter = filter.And(s => (s.Name.Contains(getResourceListSearchContract.Query)) || (getResourceListSearchContract.Query.Contains(s.Name)));
        }

        if (getResourceListSearchContract.ResourceMissionStatus != null)
        {
            filter = filter.And(a => (int?)a.ResourceMissionStatusEnum == (int?)getResourceListSearchContract.ResourceMissionStatus);
        }

        // When set, only doctor or transport resources remain.
        if (getResourceListSearchContract.ShowTransportResources)
            filter = filter.And(s => s.IsDoctorResource || s.IsTransportResource);

        var resourceFilterContract = new ResourceFilterContract
        {
            MissionId = getResourceListSearchContract.MissionId,
            ResourceService = getResourceListSearchContract.ResourceService,
            ResourceMissionStatus = getResourceListSearchContract.ResourceMissionStatus,
            Query = getResourceListSearchContract.Query,
            StagingId = getResourceListSearchContract.StagingId,
            SectorFilterType = getResourceListSearchContract.SectorFilterType,
            StagingFilterType = getResourceListSearchContract.StagingFilterType,
            ShowTransportResources = getResourceListSearchContract.ShowTransportResources,
            ShowSubsectorsResources = getResourceListSearchContract.ShowSubsectorsResources,
            isMultiMission = getResourceListSearchContract.IsMultiMission
        };

        // Empty when no SectorId is given, which switches off the sector restriction in
        // FilterBySectorAndStaging.
        resourceFilterContract.SectorList = await GetFilterSectorList(getResourceListSearchContract.SectorId, getResourceListSearchContract.MissionId);

        // A row must satisfy both the sector/staging rule and the organogram area rule.
        filter = filter.And(FilterBySectorAndStaging(resourceFilterContract));
        filter = filter.And(FilterByOrganogramArea(resourceFilterContract));
        
        // The projection runs in the query. Nullable values become empty strings, and each count
        // falls back to the resource's nominal count on its own. isNominal is true only when all
        // four actual counts are null. TimeTotal repeats the mission duration, and TimeOnStaging
        // is always empty.
        var misssionResources = await missionResourceRepository
            .GetMany(filter)
            .Include(a => a.Resource)
            .Include(a => a.GroupingMissionResource)
            .Include(a => a.OrganogramArea)
            .Select(a => new ResourceManagementItemReportDto
            {
                ResourceId = a.Id.ToString(),
                GroupId = a.GroupingMissionResourceId.HasValue ? a.GroupingMissionResourceId.ToString() : "",
                GroupArrivalTime = a.GroupingMissionResource != null && a.GroupingMissionResource.PlannedArrivalTime.HasValue ? a.GroupingMissionResource.PlannedArrivalTime.ToString() : "",
                GroupIsExternal = a.GroupingMissionResource != null && a.GroupingMissionResource.Resource.IsExternal,
                isGroupingResource = a.IsGroupingResource,
                GroupName = a.GroupingMissionResource != null ? a.GroupingMissionResource.Name : string.Empty,
                GroupRadioInfo = a.GroupingMissionResource != null ? a.GroupingMissionResource.RadioCall : string.Empty,
                IsGroupLeader = a.IsGroupLeadingResource,
                ArrivalTime = a.PlannedArrivalTime.HasValue ? a.PlannedArrivalTime.ToString() : "",
                TimeOnMissions = a.MissionActivityDuration.HasValue ? a.MissionActivityDuration.ToString() : "",
                TimeOnStaging = "",
                TimeTotal = a.MissionActivityDuration.HasValue ? a.MissionActivityDuration.ToString() : "",
                ResourceLeader = a.ActualResourceLeaderCount ?? a.Resource.NominalResourceLeaderCount,
                GroupLeader = a.ActualGroupLeaderCount ?? a.Resource.NominalGroupLeaderCount,
                Staff = a.ActualStaffCount ?? a.Resource.NominalStaffCount,
                SCBA = a.ActualScbaCount ?? a.Resource.NominalScbaCount,
                IsLeader = a.IsOrganogramAreaLeadingResource,
                Title = a.Name,
                RadioName = a.RadioChannel == null ? "" : a.RadioChannel.Name,
                RadioInfo = a.RadioCall,
                TotalName = a.Name,
                ResourceStatus = (int)a.ResourceMissionStatusEnum,
                PlaceAbbreviation = a.OrganogramArea.Abbreviation,
                PlaceName = a.OrganogramArea.Name,
                IsExternal = a.Resource.IsExternal,
                ServiceType = (int)a.Resource.ServiceType,
                isNominal = a.ActualScbaCount == null && a.ActualGroupLeaderCount == null && a.ActualResourceLeaderCount == null && a.ActualStaffCount == null,
            }).ToListAsync();
        
        // Maps each group id to its members. The key is the id string of the grouping mission
        // resource, which is why it can be looked up by ResourceId below.
        var groupingResources = misssionResources
            .Where(r => !string.IsNullOrEmpty(r.GroupId))
            .GroupBy(r => r.GroupId)
            .ToDictionary(g => g.Key, g => g.ToList());

        // Filtra os recursos que não têm grupos
        var filteredResources = new List<ResourceManagementItemReportDto>();
        // A row whose id is a group key becomes a parent and takes its members as Children.
        // Ungrouped rows stay at the top level. A member is never listed at the top level, so if
        // its grouping resource was filtered out it is dropped. Example: G with members A and B
        // gives G carrying Children [A, B].
        foreach (var resource in misssionResources)
        {
            if (groupingResources.TryGetValue(resource.ResourceId, out var group))
            {
                resource.Children.AddRange(group);
                filteredResources.Add(resource);
            }
            else if (string.IsNullOrEmpty(resource.GroupId))
            {
                filteredResources.Add(resource);
            }
        }

        // Top-level rows are bucketed by status only. Children stay under their parent even when
        // their own status differs.
        var dtos = filteredResources.GroupBy(a => a.ResourceStatus).ToDictionary(
            dtos => dtos.Key,
            dtos => dtos.OrderBy(o => o.ServiceType).ThenBy(o => o.TotalName).ToList());

        var dto = new ResourceManagementReportDto();
        // A status with no rows leaves the matching list at the DTO's default.
        if (dtos.ContainsKey((int)ResourceMissionStatusEnum.Available))
        {
            dto.Available = dtos[(int)ResourceMissionStatusEnum.Available];
        }

        if (dtos.ContainsKey((int)ResourceMissionStatusEnum.Mission))
        {
            dto.Mission = dtos[(int)ResourceMissionStatusEnum.Mission];
        }

        if (dtos.ContainsKey((int)ResourceMissionStatusEnum.Staging))
        {
            dto.Staging = dtos[(int)ResourceMissionStatusEnum.Staging];
        }

        if (dtos.ContainsKey((int)ResourceMissionStatusEnum.Finished))
        {
            dto.Finished = dtos[(int)ResourceMissionStatusEnum.Finished];
        }

        return dto;
    }

    /// <summary>
    /// Returns an empty list when no sector is chosen. Otherwise it returns the sector's subsector
    /// descendants within the mission plus the sector itself.
    /// </summary>
    private async Task<List<Guid>> GetFilterSectorList(Guid? sectorParentId, Guid missionId) {
        if (!sectorParentId.HasValue) {
            return new List<Guid>();
        }

        var sectors = await resourceOrganogramSubservice.GetOrganogramAreaChildrenList(missionId,sectorParentId.Value, OrganogramAreaTypeEnum.Subsector);
        // Adds the parent so that resources placed directly in the chosen sector also match.
        sectors.Add(sectorParentId.Value);

        return sectors;
    }

    /// <summary>
    /// Ignores the parameters and builds a generated mission plus ten generated items for each of
    /// the four status lists, for use as preview data.
    /// </summary>
    public override ResourceManagementReportDto CreateReportDummyData(Dictionary<string, string> parameters)
    {
        Mission = new DefaultFaker<Mission>().Generate();

        // Fixes the generated mission's category to Mission regardless of what the faker produced.
        Mission.MissionCategory = MissionCategoryEnum.Mission;

        var faker = new DefaultFaker<ResourceManagementItemReportDto>();

        var available = faker.Generate(10);
        var mission = faker.Generate(10);
        var staging = faker.Generate(10);
        var finished = faker.Generate(10);

        return new ResourceManagementReportDto
        {
            Available = available,
            Mission = mission,
            Staging = staging,
            Finished = finished
        };
    }
}
