/*
 * Queries the master's mission and department-station tables for the ids and initial queue names
 * under synchronization. Each query runs through the repository's queryable and returns a list
 * without duplicate keys. An empty table gives an empty list.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Internal.Management {
    public class SynchronizationMasterMissionsManager : ISynchronizationMasterMissionsManager {
        private readonly IRepository<SynchronizationMasterClientMission> masterClientMissionsRepository;
        private readonly IRepository<SynchronizationMasterClientDepartmentStation> masterClientDepartmentStationRepository;


        public SynchronizationMasterMissionsManager(IRepository<SynchronizationMasterClientMission> masterClientMissionsRepository, IRepository<SynchronizationMasterClientDepartmentStation> masterClientDepartmentStationRepository) {
            this.masterClientMissionsRepository = masterClientMissionsRepository;
            this.masterClientDepartmentStationRepository = masterClientDepartmentStationRepository;
        }

        public async Task<List<Guid>> GetSynchronizedDepartments() {
            return await masterClientDepartmentStationRepository
                .GetAll()
                .Select(a => a.DepartmentStationId)
                .Distinct()
                .ToListAsync();
        }

        /// <summary>
        /// Grouping by MissionId and keeping only the keys yields each mission once, even when
        /// several client rows point to it.
        /// </summary>
        public async Task<List<Guid>> GetSynchronizedMissions() {
            return await masterClientMissionsRepository
                .GetAll()
                .GroupBy(a => a.MissionId)
                .Select(a => a.Key)
                .ToListAsync();
        }

        /// <summary>
        /// Only rows whose client is active and whose ShouldSynchronize is true count. Two such
        /// rows sharing an InitialQueueName produce a single entry.
        /// </summary>
        public async Task<List<string>> GetSynchronizedMissionsInitialQueues() {
            var isActive = true;

            return await masterClientMissionsRepository
                .GetMany(x => x.SynchronizationClient.IsActive == isActive && x.ShouldSynchronize == true)
                .GroupBy(a => a.InitialQueueName)
                .Select(a => a.Key)
                .ToListAsync();
        }
    }
}
