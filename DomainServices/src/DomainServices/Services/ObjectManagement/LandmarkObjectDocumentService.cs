/*
 * Manages the documents attached to a landmark object: it uploads each file to the document
 * archive, stores a record that points at the archived file, and edits, soft-deletes and lists
 * those records. Each write goes to the archive first and then to the document repository. If the
 * archive step throws (or, for deletion, reports failure), the stored record is left as it was.
 * After each successful write, the record's id, timestamp and site id are published through the
 * synchronization subservice. Reads return the live documents of one object together with the full
 * list of document types.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.ObjectManagement.Documents;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.ObjectManagement;

using Framework.DataAccess.DataContext.Repositories;

using Interfaces.CommonServices;

using DomainModel.Entitites;

using Microsoft.EntityFrameworkCore;

using System.Threading.Tasks;

namespace DomainServices.Services.ObjectManagement
{
    public class LandmarkObjectDocumentService(
        IRepository<LandmarkObjectDocument> landmarkObjectDocumentRepository,
        IRepository<LandmarkObjectDocumentType> landmarkObjectDocumentTypesRepository,
        ILandmarkObjectDocumentFileService landmarkObjectDocumentFileService,
        ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice,
        IEntityPropertiesSetterService entityPropertiesSetterService) : ILandmarkObjectDocumentService
    {
        private readonly IRepository<LandmarkObjectDocument> landmarkObjectDocumentRepository = landmarkObjectDocumentRepository;
        private readonly IRepository<LandmarkObjectDocumentType> landmarkObjectDocumentTypesRepository = landmarkObjectDocumentTypesRepository;
        private readonly ILandmarkObjectDocumentFileService landmarkObjectDocumentFileService = landmarkObjectDocumentFileService;
        private readonly ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice = landmarkObjectSynchronizationSubservice;
        private readonly IEntityPropertiesSetterService entityPropertiesSetterService = entityPropertiesSetterService;

        /// <summary>
        /// The empty-id check runs before the upload, so a bad request never leaves a file in the
        /// archive without a record pointing at it.
        /// </summary>
        public async Task<AddOperationResultContract> Add(LandmarkObjectDocumentAddContract contract, SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            if (contract.LandmarkObjectId == Guid.Empty)
            {
                throw new ArgumentException("LandmarkObjectId is Empty.");
            }

            // The archive assigns the file id and extension. The record copies both, and later
            // calls use DocumentArchiveFileId to rename, delete or download that same file.
            var addedFile = await landmarkObjectDocumentFileService.UploadFile(contract);

            LandmarkObjectDocument entity = new()
            {
                DocumentArchiveFileId = addedFile.CreatedFileId,
                Extension = addedFile.Extension,
                HasMapAccess = contract.HasMapAccess,
                LandmarkObjectDocumentTypeId = contract.LandmarkObjectDocumentTypeId,
                Name = contract.Name,
                LandmarkObjectId = contract.LandmarkObjectId,
            };

            // The setter returns the entity it worked on, and that return value replaces the
            // local. When no synchronization params are passed, null goes through to the setter
            // unchanged.
            entity = entityPropertiesSetterService.ApplySynchronizationParams<LandmarkObjectDocument>(entity, syncedEntityParams);

            await landmarkObjectDocumentRepository.AddAsync(entity);
            // Id, DateCreated and SiteId are read after AddAsync, so the published event carries
            // whatever values the entity holds once it is stored.
            await landmarkObjectSynchronizationSubservice.PublishCreateDocumentEvent(contract, entity.Id, entity.DateCreated, entity.SiteId);

            // The returned id is the archive file id, not the id of the document record.
            return new AddOperationResultContract(addedFile.CreatedFileId, true);
        }

        /// <summary>
        /// Soft delete. The record stays in the table with DeleteDate set, and Get filters it out
        /// by that column.
        /// </summary>
        public async Task<OperationResultContract> Delete(Guid id, DateTime? deleteDate = null)
        {
            var documentEntity = await landmarkObjectDocumentRepository.GetSingleByIdAsync(id);

            var deletedFileResult = await landmarkObjectDocumentFileService.DeleteFile(
                new FileLocationContract() { FileId = documentEntity.DocumentArchiveFileId });

            // If the archive reports failure, nothing is written to the record and no event is
            // published. The caller gets a false result instead of an exception.
            if (deletedFileResult.Success)
            {
                // A caller-supplied date is stored as is; otherwise the current UTC time is used.
                documentEntity.DeleteDate = deleteDate ?? DateTime.UtcNow;

                // Only the DeleteDate column is written; the other properties of the loaded entity
                // are not updated.
                await landmarkObjectDocumentRepository.UpdateSinglePropertyAsync(documentEntity, x => x.DeleteDate);

                // DeleteDate.Value cannot be null here because it was assigned just above.
                await landmarkObjectSynchronizationSubservice.PublishDeleteDocumentEvent(
                        documentEntity.Id, documentEntity.DeleteDate.Value, documentEntity.SiteId);

                return new OperationResultContract();
            }

            return new OperationResultContract(false);
        }

        public Task<DownloadResultContract> DownloadFile(FileLocationContract contract)
        {
            return landmarkObjectDocumentFileService.DownloadFile(contract);
        }

        public Task<DownloadResultContract> DownloadFileThumbnail(FileLocationContract contract)
        {
            return landmarkObjectDocumentFileService.DownloadFileThumbnail(contract);
        }

        /// <summary>
        /// The document type and map access flag are always overwritten. The name is changed only
        /// when IsNameChanged is set, so otherwise contract.Name is ignored.
        /// </summary>
        public async Task<OperationResultContract> Edit(LandmarkObjectDocumentEditContract contract, SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            var documentEntity = await landmarkObjectDocumentRepository.GetSingleByIdAsync(contract.Id);

            documentEntity.LandmarkObjectDocumentTypeId = contract.LandmarkObjectDocumentTypeId;
            documentEntity.HasMapAccess = contract.HasMapAccess;

            documentEntity = entityPropertiesSetterService.ApplySynchronizationParams(documentEntity, syncedEntityParams);

            if (contract.IsNameChanged)
            {
                documentEntity.Name = contract.Name;
                // The archive file is renamed before the record is saved. If the rename throws,
                // the new name held in memory is never written.
                await landmarkObjectDocumentFileService.RenameFile(new RenameFileContract
                {
                    FileId = documentEntity.DocumentArchiveFileId,
                    NewName = contract.Name,
                });
            }

            await landmarkObjectDocumentRepository.UpdateAsync(documentEntity);

            // The event carries DateModified as the entity holds it after UpdateAsync.
            await landmarkObjectSynchronizationSubservice.PublishUpdateDocumentEvent(
                    contract, documentEntity.Id, documentEntity.DateModified, documentEntity.SiteId);

            return new OperationResultContract();
        }

        /// <summary>
        /// Runs two independent queries. Types are returned in full, whether or not any document
        /// uses them.
        /// </summary>
        public async Task<GetLandmarkObjectDocumentContract> Get(Guid landmarkObjectId)
        {
            // Rows with a DeleteDate are excluded, so documents removed by Delete no longer
            // appear.
            var documents = await landmarkObjectDocumentRepository.GetMany(x => x.LandmarkObjectId == landmarkObjectId && x.DeleteDate == null)
                .Select(x => new LandmarkObjectDocumentContract()
                {
                    Id = x.Id,
                    DocumentArchiveFileId = x.DocumentArchiveFileId,
                    Extension = x.Extension,
                    Name = x.Name,
                    HasMapAccess = x.HasMapAccess,
                    LandmarkObjectDocumentTypeId = x.LandmarkObjectDocumentTypeId,
                    DateCreated = x.DateCreated,
                })
                .ToListAsync();

            var landmarkObjectDocumentTypes = await landmarkObjectDocumentTypesRepository.GetAll()
                .Select(x => new BaseEntityContract { Id = x.Id, Name = x.Name })
                .ToListAsync();

            return new GetLandmarkObjectDocumentContract
            {
                Documents = documents,
                LandmarkObjectDocumentTypes = landmarkObjectDocumentTypes,
            };
        }
    }
}
