/*
 * Declares an internal contract of asynchronous file operations with no implementation, addressed
 * by Guid. The second group of members writes metadata, raw byte content, a completion percentage
 * and an event-state flag as separate calls rather than through SaveFile.
 */
using DocumentArchive.Abstractions.Dtos;

namespace DocumentArchive.Providers.S3Storage.Interfaces;

internal interface IS3FileManagementService
{
    Task<FileOperationResultDto> SaveFile(SaveFileDto dto, Guid? id);
    Task<FileOperationResultDto> RenameFile(Guid fileId, string newName);
    Task DeleteFile(Guid fileId);
    Task DeleteFiles(IEnumerable<Guid> fileIds);
    Task<FileDownloadDto> GetFile(Guid fileId);
    Task<FileMetadataDto> GetFileMetadata(Guid fileId);
    Task<IEnumerable<FileMetadataDto>> GetFilesMetadata(IEnumerable<Guid> fileIds);
    /// <summary>
    /// Search and the favourites listing take the same optional department Guid and allowed-id set
    /// as the directory listing contract.
    /// </summary>
    Task<IEnumerable<FileMetadataDto>> SearchFiles(string searchName, Guid? currentDepartment, HashSet<Guid> allowedIds);
    Task AddToFavourites(Guid fileId);
    Task RemoveFromFavourites(Guid fileId);
    Task<IEnumerable<FileMetadataDto>> GetFavouriteFiles(bool showForMap, Guid? currentDepartment, HashSet<Guid> allowedIds);
    Task ChangeFileMainDepartmentId(Guid fileId, Guid? newDepartmentId);
    Task<Guid?> GetFileMainDepartmentId(Guid fileId);
    Task<bool> IsMissionFile(Guid fileId);

    Task CreateFileMetadata(FileMetadataDto fileMetadata);
    Task CreateFileContent(Guid fileId, byte[] content);
    Task ChangeFileCompletionPercentage(Guid fileId, int percentage);
    Task SetFileGeneratingEventState(Guid fileId, bool completed);
    /// <summary>
    /// Mirrors the directory variant: a nullable parent and a nullable id to exclude, and a
    /// proposed name that comes back as a string.
    /// </summary>
    Task<string> GetUniqueFileName(Guid? parentDirectoryId, Guid? fileIdToExclude, string proposedName);
}
