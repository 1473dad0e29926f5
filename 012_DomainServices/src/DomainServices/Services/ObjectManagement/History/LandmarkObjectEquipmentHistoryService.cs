using DomainModel.Entitites;
using DomainServices.Dto.ObjectManagement.History;
using DomainServices.Interfaces.ObjectManagement.History;
using Framework.DataAccess.DataContext.Repositories;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.ObjectManagement.History
{
    /// <summary>
    /// Stores equipment change records through the generic repository.
    /// </summary>
    public class LandmarkObjectEquipmentHistoryService : ILandmarkObjectEquipmentHistoryService
    {
        private readonly IRepository<LandmarkObjectEquipmentHistory> landmarkObjectEquipmentHistoryRepository;

        public LandmarkObjectEquipmentHistoryService(IRepository<LandmarkObjectEquipmentHistory> landmarkObjectEquipmentHistoryRepository)
            => this.landmarkObjectEquipmentHistoryRepository = landmarkObjectEquipmentHistoryRepository;

        /// <summary>
        /// Returns the Guid that the repository gives back for the new record.
        /// </summary>
        public async Task<Guid> AddObjectEquipmentHistory(LandmarkObjectEquipmentHistory objectEquipmentHistory)
            => await landmarkObjectEquipmentHistoryRepository.AddAsync(objectEquipmentHistory);
    }
}
