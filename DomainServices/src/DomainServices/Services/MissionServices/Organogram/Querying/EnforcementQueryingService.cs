/*
 * Builds the read models for a mission's enforcement organogram: a one-level view (Get), a full
 * recursive tree (GetTree) and an existence check for an area. Get loads the mission, the current
 * user's share state and the troop strength counts. It then queries either the root areas or the
 * children of one parent, converts them to DTOs, stamps share statuses and troop strength on them,
 * and sums the totals. GetTree loads the root enforcement areas and walks down one query per node,
 * then adds the command area's actual counts to the totals. Both end by filling the enforcement
 * information form, from the stored record or from mission and session defaults.
 */
using static Common.Consts;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Mission;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Mission.Enforcement;
using DomainServices.Interfaces.Mission.Organogram.Querying;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.MissionServices.Organogram.Querying;

internal class EnforcementQueryingService : BaseOrganogramQueryingService, IEnforcementQueryingService
{
    private readonly IRepository<DepartmentStation> departmentStationRepository;
    private readonly IUsersDepartmentsSubservice usersDepartmentsSubservice;
    private readonly IRepository<MissionEnforcementInformation> missionEnforcementInformationRepository;
    private readonly IUserSessionManager userSessionManager;
    private readonly IRepository<OrganogramArea> organogramAreaRepository;
    private readonly IMissionShareService missionShareService;
    private readonly IRepository<Mission> missionRepository;

    public EnforcementQueryingService(
        IMissionShareService missionShareService,
        IRepository<OrganogramArea> organogramAreaRepository,
        IResourceStaffSubservice resourceStaffSubservice,
        IRepository<DepartmentStation> departmentStationRepository,
        IUsersDepartmentsSubservice usersDepartmentsSubservice,
        IRepository<MissionEnforcementInformation> missionEnforcementInformationRepository,
        IUserSessionManager userSessionManager,
        IRepository<Mission> missionRepository)
        : base(missionShareService, organogramAreaRepository, resourceStaffSubservice)
    {
        this.departmentStationRepository = departmentStationRepository;
        this.usersDepartmentsSubservice = usersDepartmentsSubservice;
        this.missionEnforcementInformationRepository = missionEnforcementInformationRepository;
        this.userSessionManager = userSessionManager;
        // These two are also handed to the base constructor; this class keeps its own references
        // and queries through them directly.
        this.organogramAreaRepository = organogramAreaRepository;
        this.missionShareService = missionShareService;
        this.missionRepository = missionRepository;
    }

    public async Task<GetEnforcementContract> Get(GetOrganogramSearchContract getOrganogramSearchContract)
    {
        var getEnforcementContract = new GetEnforcementContract();

        // Loaded without includes; only the mission's own columns (share settings, main department
        // station, alarm data) are read from it.
        var mission = await this.missionRepository.GetSingleByIdAsync(getOrganogramSearchContract.MissionId);
        getEnforcementContract.MissionShareStatuses = OrganogramHelper.GetSettableShareStatuses(mission);

        // The partly shared flag and shared area id decide below which subtree the caller sees, so
        // this call must come before the branch.
        var missionPartlySharedContract = await this.missionShareService.GetIsPartlySharedForCurrentUser(getOrganogramSearchContract.MissionId);
        getEnforcementContract.IsPartlyShared = missionPartlySharedContract.IsPartlyShared;
        getEnforcementContract.SharedOrganogramAreaId = missionPartlySharedContract.OrganogramAreaId;
        getEnforcementContract.MainDepartmentStationId = mission.MainDepartmentStationId;

        // Fetched once per request and passed to every contract built, so all items in one
        // response are counted against the same data.
        var troopStrengthData = await GetTroopStrengthForMission(getOrganogramSearchContract.MissionId);

        // The root view is used only when no parent is requested and the mission is not partly
        // shared. With ParentItemId null and IsPartlyShared true, the else branch runs and starts
        // from the shared area instead.
        if (!getOrganogramSearchContract.ParentItemId.HasValue && !missionPartlySharedContract.IsPartlyShared)
        {
            // No Type filter here, unlike GetTree, so root areas of every type are listed. The
            // EnforcementAreaTasks include is needed because the conversion reads that collection.
            var enforcementAreaDtos = this.organogramAreaRepository
                .GetMany(PredicateBuilder.And(WithoutDeleteDatePredicate, x => x.MissionId == getOrganogramSearchContract.MissionId
                              && x.ParentAreaId == null),
                    new[]
                    {
                        "EnforcementAreaTasks",
                        "MissionResources",
                        "MissionResources.Resource",
                        "MissionResources.Resource.ResourceType",
                        "Childrens",
                        "DepartmentStation"
                    })
                .OrderBy(x => x.Name)
                .Select(a => ConvertEnforcementAreaToEnforcementAreaDto(a))
                .ToList();

            // Statuses are applied to the DTOs before contracts are built from them, so each
            // contract copies its status at construction.
            var organogramAreaShareStatuses = await GetShareStatuses(getOrganogramSearchContract.MissionId, enforcementAreaDtos);
            enforcementAreaDtos = AssignShareStatus(enforcementAreaDtos, organogramAreaShareStatuses);

            getEnforcementContract.OrganogramItems = await GetGetEnforcementAreaContractList(enforcementAreaDtos, getOrganogramSearchContract.MissionId, troopStrengthData);
            // Totals are summed only over the items in this one-level view, not over deeper
            // descendants.
            var aggregatedStrength = GetAggregatedStrength(getEnforcementContract.OrganogramItems);
            SetAggregatedTotals(getEnforcementContract, aggregatedStrength);
        }
        else
        {
            // An explicit parent wins over the shared area. If both are null, parentId is null and
            // the query below matches the root areas (ParentAreaId == null).
            var parentId = getOrganogramSearchContract.ParentItemId ?? getEnforcementContract.SharedOrganogramAreaId;

            var enforcementAreaDtos = this.organogramAreaRepository
                .GetMany(PredicateBuilder.And(WithoutDeleteDatePredicate, x => x.MissionId == getOrganogramSearchContract.MissionId
                              && x.ParentAreaId == parentId),
                    new[]
                    {
                        "EnforcementAreaTasks",
                        "MissionResources",
                        "MissionResources.Resource",
                        "MissionResources.Resource.ResourceType",
                        "Childrens",
                        "DepartmentStation"
                    })
                .OrderBy(a => a.Name)
                .Select(a => ConvertEnforcementAreaToEnforcementAreaDto(a))
                .ToList();

            //Get parent area for superable
            var parent = this.organogramAreaRepository.GetFirstOrDefault(PredicateBuilder.And(WithoutDeleteDatePredicate, x => x.Id == parentId),
                new[]
                {
                    "EnforcementAreaTasks",
                    "MissionResources",
                    "MissionResources.Resource",
                    "MissionResources.Resource.ResourceType",
                    "Childrens",
                    "DepartmentStation"
                });

            // When found, the parent is appended after the name-sorted children, so it is always
            // the last item in OrganogramItems. It bypasses
            // ConvertEnforcementAreaToEnforcementAreaDto, so it carries no Tasks, and its Type is
            // forced to Enforcement whatever is stored.
            if (parent != null)
            {
                var parentArea = new GetEnforcementAreaDto(parent)
                {
                    Type = OrganogramAreaTypeEnum.Enforcement
                };

                enforcementAreaDtos.Add(parentArea);
            }

            var dictOrganogramAreaShareStatuses = await GetShareStatuses(getOrganogramSearchContract.MissionId, enforcementAreaDtos);
            enforcementAreaDtos = AssignShareStatus(enforcementAreaDtos, dictOrganogramAreaShareStatuses);

            getEnforcementContract.ParentId = parentId;
            getEnforcementContract.OrganogramItems = await GetGetEnforcementAreaContractList(enforcementAreaDtos, getOrganogramSearchContract.MissionId, troopStrengthData);

            // The level is derived from the parent through the helper and the repository; a view
            // without a found parent is level 0.
            getEnforcementContract.Level = parent != null ? await OrganogramHelper.CalculateLevel(parent, this.organogramAreaRepository) : 0;
            var aggregatedStrength = GetAggregatedStrength(getEnforcementContract.OrganogramItems);
            SetAggregatedTotals(getEnforcementContract, aggregatedStrength);
        }

        getEnforcementContract.DefaultSymbolId = SymbolsIds.SectorSymbolTemplateId;
        // Passes the contract's own EnforcementInformation object, which the method fills in place
        // and returns. It must already be non-null here, or setting Departments fails.
        getEnforcementContract.EnforcementInformation = await FillMissionEnforcementInformationContractForm(getOrganogramSearchContract.MissionId, getEnforcementContract.EnforcementInformation);
        return getEnforcementContract;
    }

    public async Task<GetEnforcementTreeContract> GetTree(GetOrganogramSearchContract getOrganogramSearchContract)
    {
        // GetTree is the only entry point that validates its argument.
        ArgumentNullException.ThrowIfNull(getOrganogramSearchContract, nameof(getOrganogramSearchContract));

        var troopStrengthData = await GetTroopStrengthForMission(getOrganogramSearchContract.MissionId);

        // Adding Type == Enforcement keeps the command area out of the roots; it is loaded
        // separately by GetCommandArea. RadioChannel is included because the leading-unit mapping
        // reads it, and tasks are not needed for tree items.
        var items = await this.organogramAreaRepository
            .GetMany(PredicateBuilder.And(WithoutDeleteDatePredicate, x => x.MissionId == getOrganogramSearchContract.MissionId
                          && x.ParentAreaId == null
                          && x.Type == OrganogramAreaTypeEnum.Enforcement),
                new[]
                {
                    "MissionResources",
                    "MissionResources.Resource",
                    "MissionResources.Resource.ResourceType",
                    "MissionResources.RadioChannel"
                })
            .OrderBy(x => x.Name)
            .Select(a => MapOrganogramAreaToOrganogramTreeItem(a))
            .ToListAsync();

        // Descends depth-first, awaiting one query at a time. The total query count is one per
        // area in the tree plus one for the roots: 3 roots with 2 leaf children each give 1 + 3 +
        // 6 = 10 queries.
        foreach (var child in items)
        {
            AssignTroopStrength(troopStrengthData, child);
            child.Children = await GetOrganogramChildren(child, troopStrengthData);
        }

        // Unlike Get, a fresh form object is filled here because the tree contract has none yet.
        var missionInformation = await FillMissionEnforcementInformationContractForm(getOrganogramSearchContract.MissionId, new GetMissonEnforcementInformationFormContract());
        var getEnforcementTreeContract = new GetEnforcementTreeContract
        {
            OrganogramItems = items,
        };

        var getEnforcementAreaContract = await GetCommandArea(getOrganogramSearchContract.MissionId);
        getEnforcementTreeContract.CommandArea = getEnforcementAreaContract;
        getEnforcementTreeContract.EnforcementInformation = missionInformation;

        // The command area is outside OrganogramItems, so its actual counts are added by hand. For
        // example, trees totalling 40 staff plus a command area with ActualStaff 5 give Staff 45.
        // With no command area, each addend is 0.
        var aggregatedStrength = GetAggregatedStrength(getEnforcementTreeContract.OrganogramItems);
        aggregatedStrength.Staff += getEnforcementTreeContract.CommandArea?.ActualStaff ?? 0;
        aggregatedStrength.Leader += getEnforcementTreeContract.CommandArea?.ActualResourceLeader ?? 0;
        aggregatedStrength.GroupLeader += getEnforcementTreeContract.CommandArea?.ActualGroupLeader ?? 0;
        aggregatedStrength.Scba += getEnforcementTreeContract.CommandArea?.ActualScba ?? 0;
        SetAggregatedTotals(getEnforcementTreeContract, aggregatedStrength);

        return getEnforcementTreeContract;
    }

    /// <summary>
    /// Children are matched only by ParentAreaId, with no mission or type filter, so children of
    /// any type are included. The recursion ends at areas with no children and relies on
    /// ParentAreaId links forming a tree without cycles.
    /// </summary>
    private async Task<List<GetOrganogramTreeItemContract>> GetOrganogramChildren(GetOrganogramTreeItemContract parentItem, Dictionary<Guid, OrganogramTroopStrengthCount> troopStrengthData)
    {
        var children = await this.organogramAreaRepository
            .GetMany(PredicateBuilder.And(WithoutDeleteDatePredicate, a => a.ParentAreaId == parentItem.Id),
                new[]
                {
                    "MissionResources",
                    "MissionResources.Resource",
                    "MissionResources.Resource.ResourceType",
                    "MissionResources.RadioChannel",
                    "Childrens"
                })
            .OrderBy(x => x.Name)
            .Select(x => MapOrganogramAreaToOrganogramTreeItem(x))
            .ToListAsync();

        foreach (var child in children)
        {
            AssignTroopStrength(troopStrengthData, child);
            child.Children = await GetOrganogramChildren(child, troopStrengthData);
        }

        return children;
    }

    private static GetOrganogramTreeItemContract MapOrganogramAreaToOrganogramTreeItem(OrganogramArea organogramArea)
    {
        var item = new GetOrganogramTreeItemContract(organogramArea);
        // SingleOrDefault requires at most one leading resource per area; two flagged resources
        // throw InvalidOperationException. MissionResources must have been included by the
        // caller's query.
        var leadingMissionResource = organogramArea.MissionResources.SingleOrDefault(a => a.IsOrganogramAreaLeadingResource);

        if (leadingMissionResource != null)
        {
            item.LeadingUnit = new GetOrganogramTreeItemUnitContract(leadingMissionResource, organogramArea.Type);
        }

        return item;
    }

    private async Task<GetMissonEnforcementInformationFormContract> FillMissionEnforcementInformationContractForm(Guid missionId, GetMissonEnforcementInformationFormContract getMissonEnforcementInformationContractForm)
    {
        // The stored record is optional; its department is included so the name can be read
        // without another query.
        var missionInformation = await this.missionEnforcementInformationRepository.GetFirstOrDefaultAsync(a => a.MissionId == missionId, new[] { "PoliceOrganogramDepartment" });
        // CreatorUser is included because the fallback branch below reads the creator's name.
        var mission = await this.missionRepository.GetSingleByIdAsync(missionId, new[] { "CreatorUser" });

        // The department list is always taken from the current user, whether or not a stored
        // record exists.
        getMissonEnforcementInformationContractForm.Departments = (await usersDepartmentsSubservice.GetCurrentUserDepartments()).Select(a => new DepartmentContract
        {
            Id = a.Id,
            Name = a.Name
        }).ToList();

        var currentUserSession = await userSessionManager.GetCurrentUserSession();

        // The session's department station is the fallback department when the record has none or
        // does not exist.
        var currentDepartmentStation = await this.departmentStationRepository.GetSingleOrDefaultAsync(s => s.Id == currentUserSession.DepartmentStationId);

        // With a stored record, stored values are used and the department id and name fall back to
        // the current station one field at a time.
        if (missionInformation != null)
        {
            getMissonEnforcementInformationContractForm.PoliceOrganogramCreatedUserName = missionInformation.PoliceOrganogramCreatedUserName;
            getMissonEnforcementInformationContractForm.PoliceOrganogramDate = missionInformation.PoliceOrganogramDate;
            getMissonEnforcementInformationContractForm.PoliceOrganogramLastEditDate = missionInformation.PoliceOrganogramLastEditDate;
            getMissonEnforcementInformationContractForm.PoliceOrganogramDepartmentId = missionInformation.PoliceOrganogramDepartmentId ?? currentDepartmentStation?.Id;
            getMissonEnforcementInformationContractForm.PoliceOrganogramDepartmentName = missionInformation.PoliceOrganogramDepartment?.Name ?? currentDepartmentStation?.Name;
            getMissonEnforcementInformationContractForm.PoliceOrganogramReferenceNumber = missionInformation.PoliceOrganogramReferenceNumber;
        }
        else
        {
            // Without a record, defaults are built: the mission creator's name and the current UTC
            // time. The last edit date and reference number are left as they are on the passed
            // form.
            getMissonEnforcementInformationContractForm.PoliceOrganogramCreatedUserName = mission.CreatorUser.Name;
            getMissonEnforcementInformationContractForm.PoliceOrganogramDate = DateTime.UtcNow;
            getMissonEnforcementInformationContractForm.PoliceOrganogramDepartmentId = currentDepartmentStation?.Id;
            getMissonEnforcementInformationContractForm.PoliceOrganogramDepartmentName = currentDepartmentStation?.Name;
        }

        // Keyword fields always come from the mission, in both branches.
        getMissonEnforcementInformationContractForm.Keyword = mission.AlarmKeyword;
        getMissonEnforcementInformationContractForm.KeywordDescription = mission.AlarmDefinition;

        return getMissonEnforcementInformationContractForm;
    }

    private async Task<GetEnforcementAreaContract> GetCommandArea(Guid missionId)
    {
        // Takes the first command area of the mission, with the delete-date filter used by the
        // other queries.
        var commandArea = await this.organogramAreaRepository
            .GetFirstOrDefaultAsync(PredicateBuilder.And(WithoutDeleteDatePredicate, a => a.MissionId == missionId && a.Type == OrganogramAreaTypeEnum.Command),
                new[]
                {
                    "EnforcementAreaTasks",
                    "MissionResources",
                    "MissionResources.Resource",
                    "MissionResources.Resource.ResourceType",
                    "Childrens"
                });

        // Returns null when the mission has no command area, which GetTree handles through its
        // null-conditional reads. Troop strength is not assigned to this contract, unlike tree and
        // list items.
        if (commandArea != null)
            return new GetEnforcementAreaContract(new GetEnforcementAreaDto(commandArea));

        return null;
    }

    /// <summary>
    /// Wraps each DTO in a contract and applies the shared troop strength counts. Input order is
    /// kept, so a parent appended last in Get stays last.
    /// </summary>
    private async Task<List<GetEnforcementAreaContract>> GetGetEnforcementAreaContractList(List<GetEnforcementAreaDto> organogramStandardItemDtos, Guid missionId, Dictionary<Guid, OrganogramTroopStrengthCount> troopStrengthData)
    {
        var enforcementItemsContracts = new List<GetEnforcementAreaContract>();

        foreach (var item in organogramStandardItemDtos)
        {
            var itemContract = new GetEnforcementAreaContract(item);
            AssignTroopStrength(troopStrengthData, itemContract);

            enforcementItemsContracts.Add(itemContract);
        }

        return enforcementItemsContracts;
    }

    public async Task<bool> CheckIfSectorExist(Guid organogramAreaId)
    {
        // Matches by Id alone. Unlike the other queries, WithoutDeleteDatePredicate is not applied
        // and the mission is not checked, so any area with that Id counts.
        return await this.organogramAreaRepository.AnyAsync(a => a.Id == organogramAreaId);
    }

    /// <summary>
    /// Tasks are sorted by DateAdded ascending. This needs EnforcementAreaTasks to be loaded, which
    /// both queries in Get include.
    /// </summary>
    private static GetEnforcementAreaDto ConvertEnforcementAreaToEnforcementAreaDto(OrganogramArea enforcementArea)
    {
        return new GetEnforcementAreaDto(enforcementArea)
        {
            Tasks = enforcementArea.EnforcementAreaTasks.Select(a => new GetEnforcementTaskContract(a)).OrderBy(x => x.DateAdded).ToList()
        };
    }
}
