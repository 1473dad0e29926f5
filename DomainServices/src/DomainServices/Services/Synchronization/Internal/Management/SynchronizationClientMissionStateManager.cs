/*
 * Reads and changes the per-mission synchronization records on a client, and, when
 * department-based mission access is on, deletes the data of missions outside the client's allowed
 * departments. Lookups key on MissionId and treat a missing record differently: state falls back
 * to NoSynchronization, while the queue-name and message-processing calls throw
 * SynchronizationException. The access refresh builds a department tree from all department
 * stations and widens the stored allowed departments with their descendants through two recursive
 * helpers. It then splits missions into kept and removed sets by share configuration and main
 * department, and passes the removed ids to the mission cleaner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Synchronization.DepartmentStations;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Internal.Management
{
	public class SynchronizationClientMissionStateManager : ISynchronizationClientMissionStateManager
	{
        private readonly IRepository<SynchronizationClientMission> synchronizationClientMissionRepository;
        private readonly IRepository<MissionShareConfiguration> missionShareConfigurationRepository;
        private readonly IRepository<SynchronizationClientAvailableDepartmentStation> synchronizationClientAvailableDepartmentStationRepository;
        private readonly IElsMissionCleanerSubservice elsMissionCleanerSubservice;
        private readonly IRepository<Mission> missionRepository;
        private readonly ISynchronizationClientStateManager synchronizationClientStateManager;
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
        private readonly ILogger logger;
        private readonly IRepository<DepartmentStation> departmentStationRepository;
        private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService;

        public SynchronizationClientMissionStateManager(ILogger logger, ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService, IRepository<DepartmentStation> departmentStationRepository, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider, ISynchronizationClientStateManager synchronizationClientStateManager, IElsMissionCleanerSubservice elsMissionCleanerSubservice, IRepository<Mission> missionRepository, IRepository<SynchronizationClientAvailableDepartmentStation> synchronizationClientAvailableDepartmentStationRepository, IRepository<MissionShareConfiguration> missionShareConfigurationRepository, IRepository<SynchronizationClientMission> synchronizationClientMissionRepository)
        {
            this.logger = logger;
            this.treeBuilderService = treeBuilderService;
            this.departmentStationRepository = departmentStationRepository;
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
            this.synchronizationClientStateManager = synchronizationClientStateManager;
            this.elsMissionCleanerSubservice = elsMissionCleanerSubservice;
            this.missionRepository = missionRepository;
            this.synchronizationClientAvailableDepartmentStationRepository = synchronizationClientAvailableDepartmentStationRepository;
            this.missionShareConfigurationRepository = missionShareConfigurationRepository;
            this.synchronizationClientMissionRepository = synchronizationClientMissionRepository;
        }

        /// <summary>
        /// Maps each synchronization mission's MissionId to its last synchronized event id, which
        /// is null where none is recorded; two rows with the same MissionId would make the
        /// dictionary build throw.
        /// </summary>
        public Task<Dictionary<Guid, Guid?>> GetSynchronizationMissionLastSynchronizedEventIds()
        {
            return synchronizationClientMissionRepository.GetAll().ToDictionaryAsync(a => a.MissionId, a => a.LastSynchronizedEventId);
        }

        public async Task<string> GetSynchronizationMissionQueueName(Guid missionId)
        {
            var mission = await synchronizationClientMissionRepository.GetFirstOrDefaultAsync(a => a.MissionId == missionId);

            // A missing record is an error here, unlike in GetSynchronizationMissionState, which
            // reports NoSynchronization instead.
            if (mission == null)
                throw new SynchronizationException($"Cannot find synchronization mission entity for id {missionId}");

            return mission.SynchronizationQueueName;
        }

      

        public async Task<SynchronizationMissionStateEnum> GetSynchronizationMissionState(Guid missionId)
        {
            var synchronizationMissionEntity =
                await synchronizationClientMissionRepository.GetFirstOrDefaultAsync(a => a.MissionId == missionId);
            // A mission with no record counts as not synchronized, so the null-conditional falls
            // back to NoSynchronization rather than throwing.
            return synchronizationMissionEntity?.State ?? SynchronizationMissionStateEnum.NoSynchronization;
        }

        /// <summary>
        /// Depth-first search over the department forest: each node is checked before its subtree,
        /// the first match wins, and null is returned when no node at any depth has the id.
        /// </summary>
        private DepartmentsContract GetDepartmentFromTree(List<DepartmentsContract> departments, Guid departmentStationId)
        {
            foreach (var d in departments)
            {
                if (d.Id == departmentStationId) return d;
                var found = GetDepartmentFromTree(d.Children, departmentStationId);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Collects the ids of every descendant of node in pre-order, leaving out node's own id;
        /// for A with child B and grandchild C the result is [B, C].
        /// </summary>
        private List<Guid> GetAllChildIds(DepartmentsContract node)
        {
            var allChildIds = new List<Guid>();
            foreach (var child in node.Children)
            {
                allChildIds.Add(child.Id);
                allChildIds.AddRange(GetAllChildIds(child));
            }

            return allChildIds;
        }


        /// <summary>
        /// Does nothing unless contract.UseDepartmentMissionAccess is set; otherwise it deletes the
        /// data of missions that are neither shared with nor owned through their main department by
        /// an allowed department.
        /// </summary>
        public async Task RefreshMissionSynchronizationSettings(SynchronizationSetClientMissionAccessContract contract)   
        {
            if (contract.UseDepartmentMissionAccess)
            {
                var allawedDepatmentIdList = await synchronizationClientAvailableDepartmentStationRepository.GetAll().Select(d => d.DepartmentStationId).ToListAsync();
                var childsIds = new List<Guid>();
                var departments = await departmentStationRepository.GetAll().ToListAsync();
                // The tree is built from all department stations so that children of an allowed
                // department can be found even when they are not stored as allowed themselves.
                var departmentsTree = treeBuilderService.Build(departments);
                foreach (var Id in allawedDepatmentIdList ?? new List<Guid>())
                {
                    // A stored allowed id that is missing from the built tree makes
                    // GetDepartmentFromTree return null, and such an id adds no children.
                    var node = GetDepartmentFromTree(departmentsTree, Id);
                    if (node != null)
                        childsIds.AddRange(GetAllChildIds(node));
                }
                // Descendants inherit access: allowing A with child B and grandchild C yields A, B
                // and C, and Distinct drops repeats when a child was also stored directly.
                allawedDepatmentIdList.AddRange(childsIds);
                allawedDepatmentIdList=allawedDepatmentIdList.Distinct().ToList();
                // Removal candidates start with missions shared to departments outside the allowed
                // set; the next query collects missions shared to an allowed department, which are
                // kept even if they are also shared elsewhere.
                var missions = missionShareConfigurationRepository.GetMany(m => !allawedDepatmentIdList.Contains(m.DepartmentStationId.Value)).Select(m => m.MissionId).ToList();
                var allowdMissionIds = missionShareConfigurationRepository.GetMany(m => allawedDepatmentIdList.Contains(m.DepartmentStationId.Value)).Select(m => m.MissionId).ToList();
                // Adds missions whose main department is not allowed, plus missions without a main
                // department that no allowed share covers.
                missions.AddRange(missionRepository.GetMany(m => (m.MainDepartmentStationId.HasValue && !allawedDepatmentIdList.Contains(m.MainDepartmentStationId.Value)) || (!m.MainDepartmentStationId.HasValue && !allowdMissionIds.Contains(m.Id))).Select(m => m.Id).ToList());
                // Distinct matters because List.Remove below drops only the first occurrence of an
                // id, so a duplicated candidate would survive its removal and be deleted.
                missions = missions.Distinct()
                    .ToList();
                allowdMissionIds.AddRange(missionRepository.GetMany(m => m.MainDepartmentStationId.HasValue && allawedDepatmentIdList.Contains(m.MainDepartmentStationId.Value)).Select(m => m.Id).ToList());
                // Example: mission M has a main department that is not allowed but is shared to
                // allowed B; it became a candidate, yet it also sits in allowdMissionIds, so it is
                // removed here and its data is kept.
                foreach (var alloewdMission in allowdMissionIds)
                {
                    missions.Remove(alloewdMission);
                }
                await elsMissionCleanerSubservice.DeleteMultipleMissionData(missions);
            }
        }

        public async Task<bool> IsMessageProcessingEnabledInSynchronizationMission(Guid missionId)
        {
            // Projecting to bool? makes a missing record come back as null, which the check below
            // turns into an exception, instead of as false.
            var isMessageSynchronizationEnabled = await synchronizationClientMissionRepository.GetMany(a => a.MissionId == missionId)
                .Select(a => (bool?)a.IsMessageSynchronizationEnabled)
                .FirstOrDefaultAsync();

            if (isMessageSynchronizationEnabled == null)
                throw new SynchronizationException($"Mission {missionId} is not synchronized");

            return isMessageSynchronizationEnabled.Value;
        }

        public async Task UpdateMissionSynchronizationMessageProcessingEnabled(Guid missionId, bool isMessageProcessingEnabled)
        {
            // The flag is changed on the loaded record and saved with UpdateAsync; a mission
            // without a synchronization record throws instead of gaining one.
            var mission = await synchronizationClientMissionRepository.GetFirstOrDefaultAsync(a => a.MissionId == missionId);

            if (mission == null)
                throw new SynchronizationException($"Mission {missionId} is not synchronized");

            mission.IsMessageSynchronizationEnabled = isMessageProcessingEnabled;
            await synchronizationClientMissionRepository.UpdateAsync(mission);
        }
    }





}
