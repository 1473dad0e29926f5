/*
 * Lets the REST API read and write the rescue data of a landmark object, addressed by the landmark
 * object rather than by the rescue record. AddOrUpdateByLandmarkObjectId looks up the current
 * non-deleted rescue record and routes to the private Add or Update. Each of these copies the
 * capacity fields into an add/edit contract for the rescue service. Reads go straight to the
 * repositories: Get projects the rescue record together with its landmark object's external id.
 * GetLandmarkObjectIdByExternalId turns an external id into a landmark object id, which callers
 * can then pass to the other methods.
 */
using MiviZo.RestApi.Contracts.ObjectManagement;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement.Rescue;
using DomainServices.Interfaces.ObjectManagement;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MiviZo.RestApi.Services
{
    public class LandmarkObjectRescueRestApiService : ILandmarkObjectRescueRestApiService
    {
        private readonly ILandmarkObjectRescueService landmarkObjectRescueService;
        private readonly IRepository<LandmarkObjectRescue> landmarkObjectRescueRepository;
        private readonly IRepository<LandmarkObject> landmarkObjectRepository;

        public LandmarkObjectRescueRestApiService(ILandmarkObjectRescueService landmarkObjectRescueService, IRepository<LandmarkObjectRescue> landmarkObjectRescueRepository, IRepository<LandmarkObject> landmarkObjectRepository)
        {
            this.landmarkObjectRescueService = landmarkObjectRescueService;
            this.landmarkObjectRescueRepository = landmarkObjectRescueRepository;
            this.landmarkObjectRepository = landmarkObjectRepository;
        }
        public async Task<OperationResultContract> AddOrUpdateByLandmarkObjectId(Guid landmarkObjectId, LandmarkObjectRescueRestApiContract landmarkObjectRescuContract)
        {
            // SingleOrDefaultAsync returns null when no non-deleted rescue exists for this
            // landmark object and throws if more than one does. So at most one live rescue per
            // landmark object is expected.
            var landmarkObjectRescue = await landmarkObjectRescueRepository.GetAll()
                .SingleOrDefaultAsync(o => o.LandmarkObjectId == landmarkObjectId && !o.DeleteDate.HasValue);

            if (landmarkObjectRescue == null)
            {
                // No live record exists, so a new one is created for this landmark object.
                return await Add(landmarkObjectRescuContract, landmarkObjectId);
            }
            else
            {
                // The existing record's id is passed so that the service edits that record instead
                // of creating a second one.
                return await Update(landmarkObjectRescuContract, landmarkObjectRescue.Id, landmarkObjectId);
            }
        }

        /// <summary>
        /// The REST contract's capacity fields are copied one to one. The landmark object id comes
        /// from the argument, not from the contract, and Wards is set to a new empty collection.
        /// </summary>
        private async Task<AddOperationResultContract> Add(LandmarkObjectRescueRestApiContract contract, Guid landmarkObjectId)
        {
            return await landmarkObjectRescueService.Add(new LandmarkObjectRescueAddEditContract
            {
                CareLevel = contract.CareLevel,
                LandmarkObjectId = landmarkObjectId,
                Lying = contract.Lying,
                Sitting = contract.Sitting,
                TemporaryCapacityChangeFirstLevel = contract.TemporaryCapacityChangeFirstLevel,
                TemporaryCapacityChangeInvolvedLevel = contract.TemporaryCapacityChangeInvolvedLevel,
                TemporaryCapacityChangeSecondLevel = contract.TemporaryCapacityChangeSecondLevel,
                TemporaryCapacityChangeThirdLevel = contract.TemporaryCapacityChangeThirdLevel,
                Wheelchair = contract.Wheelchair,
                Wards = new()
            });
        }

        private async Task<OperationResultContract> Update(LandmarkObjectRescueRestApiContract contract, Guid id, Guid landmarkObjectId)
        {
           // Uses the same mapping as Add plus the record id. Wards is again a new empty
           // collection on every update.
           return await landmarkObjectRescueService.Update(new LandmarkObjectRescueAddEditContract
            {
                Id = id,
                CareLevel = contract.CareLevel,
                LandmarkObjectId = landmarkObjectId,
                Lying = contract.Lying,
                Sitting = contract.Sitting,
                TemporaryCapacityChangeFirstLevel = contract.TemporaryCapacityChangeFirstLevel,
                TemporaryCapacityChangeInvolvedLevel = contract.TemporaryCapacityChangeInvolvedLevel,
                TemporaryCapacityChangeSecondLevel = contract.TemporaryCapacityChangeSecondLevel,
                TemporaryCapacityChangeThirdLevel = contract.TemporaryCapacityChangeThirdLevel,
                Wheelchair = contract.Wheelchair,
                Wards = new()
            });  
        }

        public async Task<LandmarkObjectRescueRestApiContract> Get(Guid landmarkObjectId)
        {
            // Projects only the non-deleted rescue of the landmark object.
            // LandmarkObjectExternalId is read through the LandmarkObject navigation inside the
            // Select. Returns null when there is no such rescue and throws if several match.
            return await  landmarkObjectRescueRepository
                .GetAll()
                .Include(x => x.LandmarkObject)
                .Where(o => o.LandmarkObjectId == landmarkObjectId && !o.DeleteDate.HasValue)
                .Select(s => new LandmarkObjectRescueRestApiContract
                {
                    CareLevel = s.CareLevel,
                    LandmarkObjectId = s.LandmarkObjectId,
                    LandmarkObjectExternalId = s.LandmarkObject.ExternalId,
                    Lying = s.Lying,
                    Sitting = s.Sitting,
                    Id = s.Id,
                    TemporaryCapacityChangeFirstLevel = s.TemporaryCapacityChangeFirstLevel,
                    TemporaryCapacityChangeInvolvedLevel = s.TemporaryCapacityChangeInvolvedLevel,
                    TemporaryCapacityChangeSecondLevel = s.TemporaryCapacityChangeSecondLevel,
                    TemporaryCapacityChangeThirdLevel = s.TemporaryCapacityChangeThirdLevel,
                    Wheelchair = s.Wheelchair,
                }).SingleOrDefaultAsync();
        }

        public async Task<Guid?> GetLandmarkObjectIdByExternalId(string externalId)
        {
            // Casting Id to Guid? makes SingleOrDefaultAsync return null, rather than Guid.Empty,
            // when no non-deleted landmark object has this external id. More than one match
            // throws.
            return await
                landmarkObjectRepository.GetAll().Where(o => o.ExternalId == externalId && !o.DeleteDate.HasValue)
                 .Select(o => (Guid?)o.Id).SingleOrDefaultAsync();
        }
    }
}
