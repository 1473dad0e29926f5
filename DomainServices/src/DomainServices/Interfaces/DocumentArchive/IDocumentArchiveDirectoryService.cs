/*
 * Directory operations in the document archive: listing, in general or per mission, create,
 * rename, single and bulk delete, download, reading and changing the main department, and
 * existence checks. Most results are nullable, so callers must handle a null result.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Directories;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IDocumentArchiveDirectoryService
{
    Task<GetDirectoryResultContract?> ListDirectory(DirectoryLocationContract contract);
    Task<GetDirectoryResultContract?> ListMissionDirectory(MissionDirectoryContract contract);
    /// <summary>
    /// ignoreParentIfNotExists has no default, so every caller has to decide how a missing parent
    /// is treated.
    /// </summary>
    Task<DirectoryOperationResultContract?> CreateDirectory(CreateDirectoryContract contract, bool ignoreParentIfNotExists);
    Task<DirectoryOperationResultContract?> RenameDirectory(RenameDirectoryContract contract);
    Task<List<Guid>?> DeleteDirectory(DirectoryLocationContract contract);
    Task<List<Guid>?> DeleteDirectories(IEnumerable<DirectoryLocationContract> contract);
    Task<DownloadResultContract?> DownloadDirectory(DirectoryLocationContract directory);
    Task ChangeDirectoryMainDepartmentId(ChangeDepartmentDirectoryContract contract);
    Task<Guid?> GetDirectoryMainDepartmentId(DirectoryLocationContract contract);
    Task<bool> IsMissionDirectory(DirectoryLocationContract contract);
    Task<bool> IsDirectoryExists(DirectoryLocationContract directoryLocationContract);
}
