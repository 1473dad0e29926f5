using DocumentArchive.Abstractions.Dtos;

namespace DocumentArchive.Internals.Interfaces;

/// <summary>
/// File download subservice.
/// </summary>
public interface IFileDownloadSubservice
{
    /// <summary>
    /// Download a file.
    /// </summary>
    /// <param name="fileId">File ID.</param>
    public Task<FileDownloadDto> DownloadFile(Guid fileId);

    /// <summary>
    /// Download a directory.
    /// </summary>
    /// <param name="directoryId">Directory ID.</param>
    /// <param name="recursive">If true all nested files and directories will be included, otherwise only in directory.</param>
    public Task<FileDownloadDto> DownloadDirectory(Guid? directoryId, bool recursive);

    /// <summary>
    /// Download selected directory items.
    /// </summary>
    /// <param name="directoryId">Directory ID.</param>
    /// <param name="fileIds">File IDs.</param>
    /// <param name="directoryIds">Directory IDs.</param>
    public Task<FileDownloadDto> DownloadSelectedDirectoryItems(Guid? directoryId, IEnumerable<Guid> fileIds, IEnumerable<Guid> directoryIds);
}
