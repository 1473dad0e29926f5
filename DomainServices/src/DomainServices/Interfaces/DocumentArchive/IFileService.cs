/*
 * The base file contract, which the archive and image file services extend: upload, bulk upload,
 * rename, delete, download, thumbnails, search, favourites, reading and changing the main
 * department, completion percentage, generating state and mission checks. Most results are
 * nullable, so callers must handle a null outcome.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IFileService
{
    /// <summary>
    /// Takes an optional id. Unlike this single upload, UploadMultipleFiles returns a non-nullable
    /// result.
    /// </summary>
    Task<SuccessfulFileOperationResultContract?> UploadFile(UploadFileContract contract, Guid? id = null);
    Task<UploadMultipleFilesResultContract> UploadMultipleFiles(UploadMultipleFilesContract contract);
    Task<SuccessfulFileOperationResultContract?> RenameFile(RenameFileContract contract);
    Task<OperationResultContract?> DeleteFile(FileLocationContract contract);
    Task<OperationResultContract?> DeleteFiles(IEnumerable<FileLocationContract> contract);
    Task<DownloadResultContract?> DownloadFile(FileLocationContract contract);
    Task<DownloadResultContract?> DownloadFileThumbnail(FileLocationContract contract);
    Task<GetFilesResultContract?> Search(SearchFileContract contract);
    Task<OperationResultContract?> AddFileToFavourites(FileLocationContract contract);
    Task<OperationResultContract?> RemoveFileFromFavourites(FileLocationContract contract);
    Task<GetFilesResultContract?> GetFavouriteFiles(bool showForMap = false);
    Task ChangeFileMainDepartmentId(ChangeDepartmentFileContract contgract);
    /// <summary>
    /// The percentage is a plain int, and the signature sets no range on it.
    /// </summary>
    Task ChangeFileCompletionPercentage(Guid fileId, int percentage);
    Task SetFileGeneratingEventState(Guid fileId, bool completed);
    Task<Guid?> GetFileMainDepartmentId(FileLocationContract contract);
    Task<bool> IsMissionFile(FileLocationContract contract);
}
