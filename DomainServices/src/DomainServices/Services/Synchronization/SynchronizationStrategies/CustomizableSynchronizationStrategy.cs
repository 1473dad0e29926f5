/*
 * Decides which missions are synchronized to which registered synchronization clients, and answers
 * in both directions: the client names for one mission, and the mission ids for one client. Both
 * paths project missions into the private MissionData shape. Each mission and client pair then
 * goes through ShouldSynchronizeMission, which holds the shared rules. Clients flagged for
 * department mission access are limited to their stored department stations plus every descendant
 * station. These are found by building a tree of all stations with the tree builder service and
 * walking it with GetDepartmentFromTree and GetAllChildIds. Nothing is kept between calls beyond
 * the injected repositories and managers.
 */
using DomainModel;
using DomainModel.Entitites;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Interfaces.Synchronization.SynchronizationStrategies;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainModel.Common.Entities.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.Roles;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.SynchronizationStrategies;

public class CustomizableSynchronizationStrategy : ISynchronizationStrategy
{
    private readonly IRepository<Mission> missionsRepository;
    private readonly ISynchronizationMasterClientsManager synchronizationMasterClientsManager;
    private readonly ISynchronizationMasterMissionsManager synchronizationMasterMissionsManager;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IRepository<MissionShareConfiguration> missionShareConfigurationRepository;
    private readonly IRepository<SynchronizationMasterClientDepartmentStation>
        synchronizationMasterClientDepartmentStationRepository;

    private readonly IRepository<DepartmentStation> departmentStationRepository;

    /// <summary>
    /// Turns the flat list of all department stations into a parent and child tree, so that an
    /// allowed station can be expanded to its descendants.
    /// </summary>
    private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService;


    public CustomizableSynchronizationStrategy(
        ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService,
        IRepository<DepartmentStation> departmentStationRepository,
        IRepository<Mission> missionsRepository,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IRepository<MissionShareConfiguration> missionShareConfigurationRepository,
        IRepository<SynchronizationMasterClientDepartmentStation> synchronizationMasterClientDepartmentStationRepository,
        ISynchronizationMasterClientsManager synchronizationMasterClientsManager,
        ISynchronizationMasterMissionsManager synchronizationMasterMissionsManager)
    {
        this.treeBuilderService = treeBuilderService;
        this.departmentStationRepository = departmentStationRepository;

        this.missionsRepository = missionsRepository;

        this.synchronizationMasterClientsManager = synchronizationMasterClientsManager;
        this.synchronizationMasterMissionsManager = synchronizationMasterMissionsManager;

        this.dataContextProvider = dataContextProvider;
        this.missionShareConfigurationRepository = missionShareConfigurationRepository;
        this.synchronizationMasterClientDepartmentStationRepository = synchronizationMasterClientDepartmentStationRepository;
    }

    /// <summary>
    /// Delegates to the mission-to-client rule set; a deleted mission yields an empty list.
    /// </summary>
    public async Task<List<string>> GetClientNamesForNewMissionSynchronization(Guid missionId)
    {
        return await GetNamesOfClientsWhichShouldSynchronizeMission(missionId);
    }

    /// <summary>
    /// Depth-first search that checks each node before its children and returns the first match, so
    /// the walk stops as soon as the id is found. Returns null when no node at any depth has the
    /// id.
    /// </summary>
    private DepartmentsContract GetDepartmentFromTree(List<DepartmentsContract> departments, Guid departmentStationId)
    {
        foreach (var department in departments)
        {
            if (department.Id == departmentStationId)
                return department;

            var result = GetDepartmentFromTree(department.Children, departmentStationId);
            if (result != null)
                return result;
        }

        return null;
    }

    /// <summary>
    /// Collects the ids of every descendant of node in depth-first order, but not the node's own
    /// id. For A with child B and grandchild C it returns [B, C]; a null node or a leaf gives an
    /// empty list.
    /// </summary>
    private List<Guid> GetAllChildIds(DepartmentsContract node)
    {
        var ids = new List<Guid>();
        if (node == null)
            return ids;
        foreach (var child in node.Children)
        {
            ids.Add(child.Id);
            ids.AddRange(GetAllChildIds(child));
        }

        return ids;
    }


    /// <summary>
    /// Builds a candidate batch of non-deleted missions, then removes duplicates and applies
    /// ShouldSynchronizeMission. A department access client gets missions whose main station is
    /// allowed, missions shared with an allowed station, and all organogram templates. Any other
    /// client starts from every non-deleted mission.
    /// </summary>
    public async Task<List<Guid>> GetMissionsIdsForClient(string clientName)
    {
        var client = await synchronizationMasterClientsManager.GetClientByName(clientName);

        List<MissionData> batch = new();
        if (client.UseDepartmentMissionAccess)
        {
            // Stations stored directly for this client, matched by client name; descendants are
            // added below.
            var allowedDepartmentsIds = await synchronizationMasterClientDepartmentStationRepository.GetMany(
                    expression: a => a.SynchronizationMasterClient.Name == clientName,
                    "SynchronizationMasterClient")
                .Select(a => a.DepartmentStationId)
                .ToListAsync();
            
            var departments = await departmentStationRepository.GetAll().ToListAsync();
            var departmentsTree = treeBuilderService.Build(departments);
            var childsIds = new List<Guid>();
            foreach (var departmentsId in allowedDepartmentsIds ?? new List<Guid>())
            {
                // GetDepartmentFromTree returns null for a stored station id that is not in the
                // tree, and GetAllChildIds then returns an empty list.
                childsIds.AddRange(GetAllChildIds(GetDepartmentFromTree(departmentsTree, departmentsId)));
            }

            // Expands the allowed set: stored {A}, where A has child B and grandchild C, becomes
            // {A, B, C}. Distinct drops ids that were both stored and reached as descendants.
            allowedDepartmentsIds.AddRange(childsIds);
            allowedDepartmentsIds = allowedDepartmentsIds.Distinct().ToList();
            var missions = await missionsRepository.GetMany(
                    expression: a => a.MainDepartmentStationId != null &&
                                     allowedDepartmentsIds.Contains(a.MainDepartmentStationId.Value) &&
                                     a.DeleteDate == null)
                .Select(a => new MissionData()
                {
                    Id = a.Id,
                    MissionType = a.MissionType,
                    IsDeleted = a.DeleteDate != null,
                    IsLocked = a.IsLocked,
                    MissionCategory = a.MissionCategory,
                    MainDepartmentStationId = a.MainDepartmentStationId,
                }).ToListAsync();
            batch.AddRange(missions);

            // Second batch: missions shared through a share configuration with any allowed
            // station, even when their main station lies outside the set. A mission matching both
            // batches appears twice until the grouping below.
            missions = await missionsRepository.GetMany(
                    expression: a => a.MissionShareConfigurations
                                         .Select(s => s.DepartmentStationId)
                                         .Any(b => b.HasValue && allowedDepartmentsIds.Contains(b.Value)) &&
                                     a.DeleteDate == null)
                .Select(a => new MissionData()
                {
                    Id = a.Id,
                    MissionType = a.MissionType,
                    IsDeleted = a.DeleteDate != null,
                    IsLocked = a.IsLocked,
                    MissionCategory = a.MissionCategory,
                    MainDepartmentStationId = a.MainDepartmentStationId,
                }).ToListAsync();
            batch.AddRange(missions);

            // Organogram templates are added regardless of station. They are not Els missions and
            // the client name is passed in the list below, so ShouldSynchronizeMission accepts
            // them unless an earlier rule, such as Training type or an active-only client with a
            // locked template, excludes them.
            var organogramTemplateCategory = MissionCategoryEnum.OrganogramTemplate;
            missions = await missionsRepository
                .GetMany(expression: a => a.MissionCategory == organogramTemplateCategory && a.DeleteDate == null)
                .Select(a => new MissionData()
                {
                    Id = a.Id,
                    MissionType = a.MissionType,
                    IsDeleted = a.DeleteDate != null,
                    IsLocked = a.IsLocked,
                    MissionCategory = a.MissionCategory,
                    MainDepartmentStationId = a.MainDepartmentStationId,
                }).ToListAsync();
            batch.AddRange(missions);
        }
        else
        {
            // Without department access the whole set of non-deleted missions is the candidate
            // list, and the rules below do all the narrowing.
            var missions = await missionsRepository.GetMany(expression: a => a.DeleteDate == null)
                .Select(a => new MissionData()
                {
                    Id = a.Id,
                    MissionType = a.MissionType,
                    IsDeleted = a.DeleteDate != null,
                    IsLocked = a.IsLocked,
                    MissionCategory = a.MissionCategory,
                    MainDepartmentStationId = a.MainDepartmentStationId,
                }).ToListAsync();
            batch = missions;
        }


        // GroupBy on Id keeps the first copy of each mission gathered from the batches. The name
        // list holds this client's name only for department access clients, because their batch
        // already contains just the missions they may see. For other clients the empty list means
        // non-Els missions pass only with full synchronization.
        var query = batch
            .GroupBy(a => a.Id)
            .Select(a => a.First())
            .Where(a => ShouldSynchronizeMission(a, client,
                client.UseDepartmentMissionAccess ? new List<string> { client.Name } : new List<string>()))
            .Select(a => a.Id);
        return query.ToList();
    }


    /// <summary>
    /// Always reports enabled; this strategy has no switch of its own.
    /// </summary>
    public Task<bool> IsSynchronizationEnabled()
    {
        return Task.FromResult(true);
    }


    /// <summary>
    /// Loads one mission and stops with no clients if it is deleted. Otherwise it checks every
    /// registered client against ShouldSynchronizeMission, using the names computed for this
    /// mission.
    /// </summary>
    private async Task<List<string>> GetNamesOfClientsWhichShouldSynchronizeMission(Guid missionId)
    {
        var mission = await GetMissionData(missionId);

        if (mission.IsDeleted)
            return new List<string>();

        var clients = await synchronizationMasterClientsManager.GetRegisteredClients();

        var idsOfClientsWithDepartmentMissionAccess =
            await GetNamesOfClientsWithDepartmentMissionAccess(mission, clients);

        var result = clients.Where(client => ShouldSynchronizeMission(mission, client,
                idsOfClientsWithDepartmentMissionAccess))
            .Select(x => x.Name)
            .ToList();

        return result;
    }

    /// <summary>
    /// Projection of a mission holding only what the rules need; IsDeleted is derived from whether
    /// DeleteDate is set.
    /// </summary>
    private class MissionData
    {
        public Guid Id { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsLocked { get; set; }
        public MissionTypeEnum MissionType { get; set; }

        public MissionCategoryEnum MissionCategory { get; set; }

        public Guid? MainDepartmentStationId { get; set; }
    }

    /// <summary>
    /// Returns the names of clients that pass the department check for one mission. Clients without
    /// department access are always listed, though ShouldSynchronizeMission ignores the list for
    /// them when the mission is not Els. A department access client is listed when the mission's
    /// main station, or any station it is shared with, lies in its expanded allowed set.
    /// </summary>
    private async Task<List<string>> GetNamesOfClientsWithDepartmentMissionAccess(MissionData mission,
        List<SynchronizationClientDataContract> clients)
    {
        var result = new List<string>();

        foreach (var client in clients)
        {
            if (client.UseDepartmentMissionAccess == false)
            {
                result.Add(client.Name);
            }
            else
            {
                var allowedDepartmentsIds = await synchronizationMasterClientDepartmentStationRepository.GetMany(
                        expression: a => a.SynchronizationMasterClient.Name == client.Name,
                        "SynchronizationMasterClient")
                    .Select(a => a.DepartmentStationId)
                    .ToListAsync();

                // Same expansion as in GetMissionsIdsForClient: the stored stations plus all their
                // descendants, from a tree built over every station.
                var departments = await departmentStationRepository.GetAll().ToListAsync();
                var departmentsTree = treeBuilderService.Build(departments);
                var childsIds = new List<Guid>();
                foreach (var departmentsId in allowedDepartmentsIds ?? new List<Guid>())
                {
                    childsIds.AddRange(GetAllChildIds(GetDepartmentFromTree(departmentsTree, departmentsId)));
                }

                allowedDepartmentsIds.AddRange(childsIds);
                allowedDepartmentsIds = allowedDepartmentsIds.Distinct().ToList();

                if (mission.MainDepartmentStationId.HasValue &&
                    allowedDepartmentsIds.Contains(mission.MainDepartmentStationId.Value))
                    result.Add(client.Name);

                // A client matching both by main station and by a share configuration is added
                // twice. Later checks use Contains, so the duplicate has no effect.
                if (missionShareConfigurationRepository.Any(m =>
                        m.MissionId == mission.Id && allowedDepartmentsIds.Contains(m.DepartmentStationId.Value)))
                    result.Add(client.Name);
            }
        }

        return result;
    }


    /// <summary>
    /// Projects the single mission with the given id, or returns null when none exists;
    /// SingleOrDefaultAsync throws if more than one row matches.
    /// </summary>
    private async Task<MissionData?> GetMissionData(Guid missionId)
    {
        return await missionsRepository.GetMany(x => x.Id == missionId)
            .Select(a => new MissionData()
            {
                Id = a.Id,
                MissionType = a.MissionType,
                IsDeleted = a.DeleteDate != null,
                IsLocked = a.IsLocked,
                MissionCategory = a.MissionCategory,
                MainDepartmentStationId = a.MainDepartmentStationId
            })
            .SingleOrDefaultAsync();
    }


    /// <summary>
    /// Shared rule set, checked in order. Training missions never sync. Locked or deleted missions
    /// are refused for active-only clients, and deleted missions are refused for all clients. Full
    /// synchronization clients accept everything left.
    /// </summary>
    private bool ShouldSynchronizeMission(MissionData mission,
        SynchronizationClientDataContract client, List<string> namesOfClientsWithDepartmentMissionAccess)
    {
        if (mission.MissionType == MissionTypeEnum.Training)
            return false;
        if ((mission.IsLocked || mission.IsDeleted) && client.OnlyActiveMissionSynchronization)
            return false;
        if (mission.IsDeleted) return false;

        if (client.FullSynchronization)
            return true;

        // Els missions need AllowElsMissionSynchronization. The department check applies only when
        // the mission has a main station and the client uses department access. Example: an Els
        // mission at station D, for a department client whose expanded set lacks D, is not in the
        // name list, so both this branch and the final one fail.
        if (
            mission.MissionCategory == MissionCategoryEnum.Els &&
            client.AllowElsMissionSynchronization &&
            (mission.MainDepartmentStationId != null && client.UseDepartmentMissionAccess
                ? namesOfClientsWithDepartmentMissionAccess?.Contains(client.Name) == true
                : true))
            return true;

        // Any other category needs department access and the client's name in the list. A client
        // with neither full synchronization nor department access therefore receives no non-Els
        // missions.
        return mission.MissionCategory != MissionCategoryEnum.Els &&
               client.UseDepartmentMissionAccess == true &&
               namesOfClientsWithDepartmentMissionAccess?.Contains(client.Name) == true;
    }
}
