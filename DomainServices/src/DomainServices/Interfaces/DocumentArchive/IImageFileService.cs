/*
 * Adds to the file service an upload that also publishes an event, and a file existence check.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IImageFileService : IFileService
{
    Task<SuccessfulFileOperationResultContract?> UploadFileAndPublishEvent(UploadFileContract contract);
    Task<bool> CheckFileExists(Guid fileId);
}
