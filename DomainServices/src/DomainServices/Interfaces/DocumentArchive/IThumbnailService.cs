/*
 * Thumbnail download for a location with a category, returning a nullable result.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IThumbnailService
{
    Task<DownloadResultContract?> DownloadFileThumbnail(FileLocationWithCategoryContract contract);
}
