/*
 * Publishes an upload event with the new file id and the site id.
 */
using DomainServices.Contracts.DocumentArchive.Files;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IImageFileSynchronizationSubservice
{
    Task PublishUploadFileEvent(UploadFileContract uploadFileContract, Guid id, Guid siteId);
}
