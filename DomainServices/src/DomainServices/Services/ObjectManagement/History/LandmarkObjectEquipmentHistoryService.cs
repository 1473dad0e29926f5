/*
 * Stores and deletes history records of landmark object equipment through one injected generic
 * repository. Adding hands the record to the repository and returns the Guid it produces. Deleting
 * first loads every record for one equipment id and then removes them in a single range call.
 */
using DomainModel.Entitites;
using DomainServices.Dto.ObjectManagement.History;
using DomainServices.Interfaces.ObjectManagement.History;
using Framework.DataAccess.DataContext.Repositories;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.ObjectManagement.History
{
    public class LandmarkObjectEquipmentHistoryService : ILandmarkObjectEquipmentHistoryService
    {
        private readonly IRepository<LandmarkObjectEquipmentHistory> landmarkObjectEquipmentHistoryRepository;

        public LandmarkObjectEquipmentHistoryService(IRepository<LandmarkObjectEquipmentHistory> landmarkObjectEquipmentHistoryRepository)
            => this.landmarkObjectEquipmentHistoryRepository = landmarkObjectEquipmentHistoryRepository;

        public async Task<Guid> AddObjectEquipmentHistory(LandmarkObjectEquipmentHistory objectEquipmentHistory)
            => await landmarkObjectEquipmentHistoryRepository.AddAsync(objectEquipmentHistory);

        /// <summary>
        /// Deletes the history records of one object equipment; false when it had none.
        /// </summary>
        public bool DeleteByObjectEquipmentId(Guid landmarkObjectEquipmentId)
        {
            // ToList materializes the query once, so the empty check and DeleteRange work on the
            // same list of records.
            var histories = landmarkObjectEquipmentHistoryRepository
                .GetMany(x => x.LandmarkObjectEquipmentId == landmarkObjectEquipmentId)
                .ToList();

            if (histories.Count == 0)
            {
                return false;
            }

            // The removal is passed to the repository as one range call rather than one call per
            // record.
            landmarkObjectEquipmentHistoryRepository.DeleteRange(histories);
            return true;
        }
    }
}
