/*
 * Internal contract for task attachments: listing by task id, downloading by file location, adding
 * from document archive file ids and uploaded form files together, and deleting a list of
 * attachment contracts.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.ObjectManagement.Tasks;
using DomainServices.Contracts.Synchronization;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Interfaces.ObjectManagement.Tasks;

internal interface ILandmarkObjectManagerTaskAttachmentSubservice
{
    Task<List<LandmarkObjectManagerTaskAttachmentContract>> Get(Guid taskId);
    Task<DownloadResultContract> Download(FileLocationContract contract);
    /// <summary>
    /// Takes archive file ids and new uploads, synchronization copies of the files, and the
    /// creator's id and name; its result type is what the task synchronization events receive.
    /// </summary>
    Task<LandmarkObjectManagerTaskAttachmentAddResultContract> Add(Guid landmarkObjectManagerTaskId, IEnumerable<Guid> documentArchiveFilesId, IEnumerable<IFormFile> files, List<FormFileWithIdSynchronizationContract> filesForSynchronization, Guid createByUserId, string createdByUserName);
    Task Delete(List<LandmarkObjectManagerTaskAttachmentContract> contracts);
}
