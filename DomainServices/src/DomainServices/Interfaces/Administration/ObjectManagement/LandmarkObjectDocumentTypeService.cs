/*
 * Serves administration operations for landmark object document types. Reads go straight to the
 * repository, while add and edit are handed to a synchronization subservice inside a shared data
 * context scope. Deletion is soft: it stamps DeleteDate and then publishes a delete event. The
 * grid list and the duplicate-name check skip soft-deleted rows, but GetSingle, GetUniqueValues
 * and the export query do not filter them out.
 */
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ObjectManagement.DocumentType;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Interfaces.Administration.ObjectManagement
{
    public class LandmarkObjectDocumentTypeService : ILandmarkObjectDocumentTypeService
    {
        private readonly IRepository<LandmarkObjectDocumentType> landmarkObjectDocumentTypeRepository;
        private readonly ILandmarkObjectDocumentTypeSynchronizationSubservice synchronizationSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        public LandmarkObjectDocumentTypeService(
            IRepository<LandmarkObjectDocumentType> landmarkObjectDocumentTypeRepository,
            ILandmarkObjectDocumentTypeSynchronizationSubservice synchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            this.landmarkObjectDocumentTypeRepository = landmarkObjectDocumentTypeRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
        }

        public async Task<List<LandmarkObjectDocumentTypeGridContract>> GetAll()
        {
            return await landmarkObjectDocumentTypeRepository.GetAll()
                .Where(x => x.DeleteDate == null)
                .Select(x => new LandmarkObjectDocumentTypeGridContract(x))
                .ToListAsync();
        }

        public async Task<LandmarkObjectDocumentTypeGridContract> GetSingle(Guid id)
        {
            // SingleAsync throws when no row has this id, and it returns the row even if it is
            // soft-deleted.
            return await landmarkObjectDocumentTypeRepository
                .GetMany(x => x.Id == id)
                .Select(x => new LandmarkObjectDocumentTypeGridContract(x))
                .SingleAsync();
        }

        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
        {
            // Requested ids with no matching row are ignored. If none match, nothing is updated or
            // published, and success is still returned.
            var landmarkObjectDocumentTypes = await landmarkObjectDocumentTypeRepository.GetMany(e => deleteContract.Ids.Contains(e.Id)).ToListAsync();
            if(landmarkObjectDocumentTypes.Any())
            {
                // One timestamp is computed once and used for every row and for the published
                // event, so they all carry the same delete time.
                var deleteDate = dateDeleted ?? DateTime.UtcNow;
                landmarkObjectDocumentTypes.ForEach(d => d.DeleteDate = deleteDate);
                await landmarkObjectDocumentTypeRepository.UpdateRangeAsync(landmarkObjectDocumentTypes);
                // The event receives the whole requested id list, including ids that were not
                // found, along with only the first loaded entity's SiteId. For example, deleting
                // rows from two sites publishes just one site id. Publishing runs after the update
                // has been awaited.
                await synchronizationSubservice.PublishDeleteEvent(deleteContract, deleteDate, landmarkObjectDocumentTypes.First().SiteId);
            }
            return new OperationResultContract(true, "");
        }

        public async Task<AddOperationResultContract> Add(LandmarkObjectDocumentTypeFormInputContract addContract, SynchronizedEntityCreationParams? syncedEntityParams = null)
        {
            // The scope stays open until the method returns, so the subservice's work shares one
            // data context.
            using var scope = dataContextProvider.CreateSharedDataContextScope();

            return new AddOperationResultContract(
                (await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true))).Id,
                true,
                "");
        }

        public async Task<OperationResultContract> Edit(LandmarkObjectDocumentTypeFormInputContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
        {
            using var scope = dataContextProvider.CreateSharedDataContextScope();

            await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));
            return new OperationResultContract(true, "");
        }

        public async Task<LandmarkObjectDocumentTypeFormInputContract> GetEditForm(Guid id)
        {
            var landmarkObjectDocumentType = await landmarkObjectDocumentTypeRepository.GetSingleByIdAsync(id);
            var contract = new LandmarkObjectDocumentTypeFormInputContract();
            contract.FillFromEntity(landmarkObjectDocumentType);
            return contract;
        }

        public async Task<bool> DoesLandmarkObjectDocumentTypeExist(LandmarkObjectDocumentTypeExistsInputContract contract)
        {
            // Only the input is trimmed, and stored names are compared exactly. An edit can pass
            // its own id as ExcludeId so that the row does not count as a duplicate of itself.
            var nameTrimmed = contract.Name.Trim();
            return await landmarkObjectDocumentTypeRepository
                .AnyAsync(x => x.Name == nameTrimmed && !x.DeleteDate.HasValue && x.Id != contract.ExcludeId);
        }

        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            // Only Id and Name are queried, and the contracts are built in memory afterwards.
            // Soft-deleted rows are included.
            return (await landmarkObjectDocumentTypeRepository
                .GetAll()
                .AsNoTracking()
                .Select(x => new { x.Id, x.Name })
                .ToListAsync())
                .Select(x => new UniqueValueContract(x.Id, new List<string>
                {
                    x.Name
                }))
                .ToList();
        }

        public async Task<IList<LandmarkObjectDocumentTypeFormInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            var query = landmarkObjectDocumentTypeRepository.GetAll();
            // A null or empty list exports every row, soft-deleted ones included.
            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            return await query
                .Select(s => new LandmarkObjectDocumentTypeFormInputContract(s))
                .ToListAsync();
        }
    }
}
