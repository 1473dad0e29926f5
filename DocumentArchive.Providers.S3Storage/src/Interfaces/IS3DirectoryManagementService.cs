/*
 * Declares an internal contract of asynchronous directory operations with no implementation,
 * addressed by Guid. Parent, target and department ids are nullable where the signatures allow it.
 * Each method returns a Task, so callers await every operation.
 */
using DocumentArchive.Abstractions.Dtos;

namespace DocumentArchive.Providers.S3Storage.Interfaces;

internal interface IS3DirectoryManagementService
{
    Task<DirectoryOperationResultDto> CreateDirectory(Guid? parentDirectoryId, string name, bool useOnMap, Guid? pathId, bool ignoreParentIfNotExists, Guid? mainDepartmentId);
    Task<bool> DirectoryExists(Guid? directoryId);
    Task<DirectoryOperationResultDto> RenameDirectory(Guid directoryId, string newName, bool useOnMap);
    Task<List<Guid>> DeleteDirectory(Guid directoryId);
    Task<List<Guid>> DeleteDirectories(IEnumerable<Guid> directoryIds);
    /// <summary>
    /// Listing takes an optional department Guid and a set of allowed ids next to the directory.
    /// The contract itself fixes no filtering rule for them.
    /// </summary>
    Task<DirectoryMetadataDto> ListDirectory(Guid? directoryId, bool useForMap, Guid? currentDepartment, HashSet<Guid> allowedIds);
    Task<(Guid Id, string Name, Guid? ParentId)> GetDirectoryMetadata(Guid directoryId);
    Task ChangeDirectoryMainDepartmentId(Guid directoryId, Guid? newDepartmentId);
    Task<Guid?> GetDirectoryMainDepartmentId(Guid directoryId);
    Task<bool> IsMissionDirectory(Guid directoryId);
    Task<string> GetUniqueDirectoryName(Guid? parentDirectoryId, Guid? directoryIdToExclude, string proposedName);
}
