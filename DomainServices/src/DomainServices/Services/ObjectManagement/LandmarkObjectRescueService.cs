/*
 * Reads, creates and updates the single active rescue capacity record of a landmark object
 * together with its wards, then publishes a synchronization event and notifies connected clients.
 * Get projects that record and its wards into a form contract alongside the care level options.
 * Add and Update write the record and reconcile its wards inside one transaction scope and commit.
 * Only after the commit do they publish the event and send the notification. Update captures the
 * previous lying, sitting, wheelchair and care level values before overwriting them, so the
 * notification can compare old against new.
 */
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement.Rescue;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.ObjectManagement;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Hosting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.ObjectManagement;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ObjectManagement
{
    public class LandmarkObjectRescueService : ILandmarkObjectRescueService
    {
        /// <summary>
        /// Rescue rows and ward rows go through separate repositories; a new ward is linked to its
        /// parent by setting LandmarkObjectRescueId, not by adding it to the parent's collection.
        /// </summary>
        private readonly IRepository<LandmarkObjectRescue> landmarkObjectRescueRepository;
        private readonly IRepository<LandmarkObjectRescueWard> landmarkObjectRescueWardRepository;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice;
        private readonly IEntityPropertiesSetterService entityPropertiesSetterService;
        private readonly ILandmarkObjectNotificationService landmarkObjectNotificationService;

        public LandmarkObjectRescueService(
            IRepository<LandmarkObjectRescue> landmarkObjectRescueRepository,
            IRepository<LandmarkObjectRescueWard> landmarkObjectRescueWardRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ILandmarkObjectNotificationService landmarkObjectNotificationService)
        {
            this.landmarkObjectRescueRepository = landmarkObjectRescueRepository;
            this.landmarkObjectRescueWardRepository = landmarkObjectRescueWardRepository;
            this.dataContextProvider = dataContextProvider;
            this.landmarkObjectSynchronizationSubservice = landmarkObjectSynchronizationSubservice;
            this.entityPropertiesSetterService = entityPropertiesSetterService;
            this.landmarkObjectNotificationService = landmarkObjectNotificationService;
        }

        /// <summary>
        /// The id is the landmark object's id, not the rescue record's id, and soft-deleted rows
        /// are skipped. SingleOrDefaultAsync leaves Data null when no active record exists and
        /// throws when more than one does, while CareLevels is filled either way.
        /// </summary>
        public async Task<LandmarkObjectRescueFormContract> Get(Guid id)
        {
			return new LandmarkObjectRescueFormContract
            {
                Data = await landmarkObjectRescueRepository.GetMany(x=>x.LandmarkObject.Id == id && x.DeleteDate == null)
                        .Select(x => new LandmarkObjectRescueAddEditContract
                        {
                            Id = x.Id,
                            CareLevel = x.CareLevel,
                            Lying = x.Lying,
                            Sitting = x.Sitting,
                            Wheelchair = x.Wheelchair,
                            TemporaryCapacityChangeFirstLevel = x.TemporaryCapacityChangeFirstLevel,
                            TemporaryCapacityChangeSecondLevel= x.TemporaryCapacityChangeSecondLevel,
                            TemporaryCapacityChangeThirdLevel= x.TemporaryCapacityChangeThirdLevel,
                            TemporaryCapacityChangeInvolvedLevel= x.TemporaryCapacityChangeInvolvedLevel,
                            Wards = x.LandmarkObjectRescueWards.Select(ward => new LandmarkObjectRescueWardAddEditContract
                            {
                                Id = ward.Id,
                                Name = ward.Name,
                                CapacityFirstLevel = ward.CapacityFirstLevel,
                                CapacitySecondLevel = ward.CapacitySecondLevel,
                                CapacityThirdLevel = ward.CapacityThirdLevel,
                                CapacityInvolvedLevel = ward.CapacityInvolvedLevel,
								IsCPU = ward.IsCPU,
								IsER = ward.IsER,
								IsICU = ward.IsICU
							}).ToList()
                        }).SingleOrDefaultAsync(),
            CareLevels = EnumHelper.GetEnumContractList<LandmarkObjectRescueCareLevelEnum>(),
            }
;
        }
        public async Task<AddOperationResultContract> Add(LandmarkObjectRescueAddEditContract landmarkObjectAddEditContract, SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            using var scope = dataContextProvider.CreateTransactionScope();
			// GetEntity builds a new entity from the contract; LandmarkObjectId is then copied
			// over explicitly before the synchronization parameters are applied.
			LandmarkObjectRescue entity = landmarkObjectAddEditContract.GetEntity();
			entity.LandmarkObjectId = landmarkObjectAddEditContract.LandmarkObjectId;
			entity = entityPropertiesSetterService.ApplySynchronizationParams(entity, syncedEntityParams);

			// The returned id is what the caller gets back in AddOperationResultContract.
			var rescueId = await landmarkObjectRescueRepository.AddAsync(entity);

			// UpdateWards calls Select on this collection without a null check, so it needs a list
			// here. With an empty list, every contract ward, with or without an id, is treated as
			// new and inserted under entity.Id.
			if (entity.LandmarkObjectRescueWards == null) entity.LandmarkObjectRescueWards = new List<LandmarkObjectRescueWard>();
			await UpdateWards(landmarkObjectAddEditContract, entity);

			await scope.CommitAsync();

			// The published contract takes its scalar values from the request but its ward list
			// from the entity, so the wards carry the ids they were stored under.
			await landmarkObjectSynchronizationSubservice.PublishCreateRescueEvent(GetContractWithWardIds(landmarkObjectAddEditContract, entity), entity.Id, entity.DateCreated, entity.SiteId);
			// Passing null means the notification carries no previous values to compare against.
			await TrySendNotificationToClients(entity, null);
			return new AddOperationResultContract(rescueId);
        }

		public async Task<OperationResultContract> Update(LandmarkObjectRescueAddEditContract landmarkObjectAddEditContract, SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            using var scope = dataContextProvider.CreateTransactionScope();

            // Like Get, this lookup ignores soft-deleted rows; it uses SingleAsync, so it throws
            // when the landmark object has no active rescue record or has more than one.
            var dbEntity = await landmarkObjectRescueRepository.GetMany(x => x.LandmarkObjectId == landmarkObjectAddEditContract.LandmarkObjectId && x.DeleteDate == null)
				.Include(x => x.LandmarkObjectRescueWards)
				.SingleAsync();

			// This snapshot must be taken before FillEntity on the next lines overwrites Lying,
			// Sitting, Wheelchair and CareLevel on the same tracked entity.
			var validationContract = GetNotificationValidationContract(dbEntity);

			landmarkObjectAddEditContract.FillEntity(dbEntity);
			dbEntity = entityPropertiesSetterService.ApplySynchronizationParams(dbEntity, syncedEntityParams);

			// The Include above loads the stored wards, which lets UpdateWards match contract
			// wards to existing rows by id.
			await UpdateWards(landmarkObjectAddEditContract, dbEntity);

			await landmarkObjectRescueRepository.UpdateAsync(dbEntity);
			await scope.CommitAsync();

			// Unlike Add, Update notifies clients before publishing the synchronization event.
			await TrySendNotificationToClients(dbEntity, validationContract);

			await landmarkObjectSynchronizationSubservice.PublishUpdateRescuevent(GetContractWithWardIds(landmarkObjectAddEditContract, dbEntity), dbEntity.Id, dbEntity.DateModified, dbEntity.SiteId);

            return new OperationResultContract();
        }

		/// <summary>
		/// Id is copied from the request, not from the entity. Wards becomes null rather than empty
		/// when the entity's ward collection is null.
		/// </summary>
		private LandmarkObjectRescueAddEditContract GetContractWithWardIds(LandmarkObjectRescueAddEditContract landmarkObjectAddEditContract, LandmarkObjectRescue entity)
		{
			return new LandmarkObjectRescueAddEditContract()
			{
				LandmarkObjectId = landmarkObjectAddEditContract.LandmarkObjectId,
				Id = landmarkObjectAddEditContract.Id,
				TemporaryCapacityChangeFirstLevel = landmarkObjectAddEditContract.TemporaryCapacityChangeFirstLevel,
				TemporaryCapacityChangeSecondLevel = landmarkObjectAddEditContract.TemporaryCapacityChangeSecondLevel,
				TemporaryCapacityChangeThirdLevel = landmarkObjectAddEditContract.TemporaryCapacityChangeThirdLevel,
				TemporaryCapacityChangeInvolvedLevel = landmarkObjectAddEditContract.TemporaryCapacityChangeInvolvedLevel,
				Sitting = landmarkObjectAddEditContract.Sitting,
				Lying = landmarkObjectAddEditContract.Lying,
				Wheelchair = landmarkObjectAddEditContract.Wheelchair,
				CareLevel = landmarkObjectAddEditContract.CareLevel,
				Wards = entity.LandmarkObjectRescueWards?.Select(ward => new LandmarkObjectRescueWardAddEditContract
				{
					Id = ward.Id,
					Name = ward.Name,
					IsICU = ward.IsICU,
					IsCPU = ward.IsCPU,
					IsER = ward.IsER,
					CapacityFirstLevel = ward.CapacityFirstLevel,
					CapacitySecondLevel = ward.CapacitySecondLevel,
					CapacityThirdLevel = ward.CapacityThirdLevel,
					CapacityInvolvedLevel = ward.CapacityInvolvedLevel,
				}).ToList()
			};
		}

		#region Wards
		/// <summary>
		/// The contract's Wards must be non-null. A worked case: stored wards have ids A and B, and
		/// the contract holds A, a ward with no id, and a ward with id D that is not stored. The
		/// result is that A is updated, the id-less ward and D are added, and B is deleted.
		/// </summary>
		private async Task UpdateWards(LandmarkObjectRescueAddEditContract editContract, LandmarkObjectRescue dbEntity)
		{
			// A contract ward counts as new when it has no id or when its id matches no stored
			// ward.
			var wardsToAdd = editContract.Wards.Where(x => !x.Id.HasValue || !dbEntity.LandmarkObjectRescueWards.Select(b => b.Id).Contains(x.Id ?? default)).ToList();
			var wardsToUpdate = editContract.Wards.Where(x => x.Id != null && dbEntity.LandmarkObjectRescueWards.Select(b => b.Id).Contains(x.Id ?? default)).ToArray();
			// Each stored ward whose id is absent from the contract is removed; null contract ids
			// never match a stored id.
			var wardsToDelete = dbEntity.LandmarkObjectRescueWards?.Where(x => !editContract.Wards.Select(w => w.Id).Contains(x.Id)).ToArray();

			foreach (var ward in wardsToAdd)
			{
				var wardEntity = ward.GetEntity();
				wardEntity.LandmarkObjectRescueId = dbEntity.Id;
				await landmarkObjectRescueWardRepository.AddAsync(wardEntity);
			}

			foreach (var updatedWard in wardsToUpdate)
			{
				// This lookup always finds a row, because wardsToUpdate only contains ids already
				// present in the stored collection.
				var entityToUpdate = dbEntity.LandmarkObjectRescueWards.FirstOrDefault(x => x.Id == updatedWard.Id);
				updatedWard.FillEntity(entityToUpdate);
				await landmarkObjectRescueWardRepository.UpdateAsync(entityToUpdate);
			}

			// wardsToDelete is null when the entity has no ward collection, so this guards both
			// the null case and the empty case before the range delete.
			if (wardsToDelete?.Any() == true)
			{
				await landmarkObjectRescueWardRepository.DeleteRangeAsync(wardsToDelete);
			}
		}

		private async Task TrySendNotificationToClients(LandmarkObjectRescue entity, LandmarkObjectNotificationValidationContract validationContract)
		{
			// The action type is always Update, including when the call comes from Add.
			await landmarkObjectNotificationService.SendNotificationToClients(entity.LandmarkObjectId, ActionTypeEnum.Update, validationContract);
		}
		#endregion


		/// <summary>
		/// Only these four values are captured as previous state; ward capacities and temporary
		/// capacity changes are not included.
		/// </summary>
		private LandmarkObjectNotificationValidationContract GetNotificationValidationContract(LandmarkObjectRescue dbEntity)
		{
			return new LandmarkObjectNotificationValidationContract
			{
				PreviousLying = dbEntity.Lying,
				PreviousSitting = dbEntity.Sitting,
				PreviousWheelchair = dbEntity.Wheelchair,
				PrevoiusCareLevel = dbEntity.CareLevel
			};
		}
	}
}
