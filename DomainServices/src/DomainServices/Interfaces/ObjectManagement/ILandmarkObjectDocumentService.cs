/*
 * Contract for documents of a landmark object: add and edit accept optional synchronization
 * parameters, deletion takes an optional date, and files and their thumbnails are downloaded by a
 * file location contract.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.ObjectManagement.Documents;
using DomainServices.Contracts.Synchronization.Common;

namespace DomainServices.Interfaces.ObjectManagement
{
    public interface ILandmarkObjectDocumentService
    {
        Task<AddOperationResultContract> Add(LandmarkObjectDocumentAddContract contract, SynchronizedEntityCreationParams syncedEntityParams = null);
        Task<OperationResultContract> Edit(LandmarkObjectDocumentEditContract contract, SynchronizedEntityModificationParams syncedEntityParams = null);
        /// <summary>
        /// Get is keyed by the landmark object's id, while Delete takes the document's own id.
        /// </summary>
        Task<GetLandmarkObjectDocumentContract> Get(Guid landmarkObjectId);
        Task<DownloadResultContract> DownloadFile(FileLocationContract contract);
        Task<DownloadResultContract> DownloadFileThumbnail(FileLocationContract contract);
        Task<OperationResultContract> Delete(Guid id, DateTime? deleteDate = null);
    }
}
