using System.Linq.Expressions;
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Providers.SqlServer.DataAccess.Interfaces;
using DocumentArchive.Providers.SqlServer.Entities;
using DocumentArchive.Providers.SqlServer.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace DocumentArchive.Providers.SqlServer.Services;

/// <summary>
/// Represents the file download subservice for the SQL providers.
/// </summary>
internal class FileDownloadSubservice : ISqlProviderFileDownloadSubservice
{
    /// <summary>
    /// Provides functionality to create a file "archive" of a directory.
    /// </summary>
    private readonly IFileArchiveBuildingSubservice fileArchiveBuildingSubservice;
    /// <summary>
    /// Provides access to <see cref="FileNode"/> data.
    /// </summary>
    private readonly IDocumentArchiveEntitiesRepository<FileNode> fileNodeRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="FileDownloadSubservice"/> class
    /// with the specified parameters.
    /// </summary>
    /// <param name="fileArchiveBuildingSubservice">An object to set the <see cref="fileArchiveBuildingSubservice" /> property value.</param>
    /// <param name="fileNodeRepository">An object to set the <see cref="fileNodeRepository" /> property value.</param>
    public FileDownloadSubservice(
        IFileArchiveBuildingSubservice fileArchiveBuildingSubservice,
        IDocumentArchiveEntitiesRepository<FileNode> fileNodeRepository)
    {
        this.fileArchiveBuildingSubservice = fileArchiveBuildingSubservice;
        this.fileNodeRepository = fileNodeRepository;
    }

    /// <inheritdoc/>
    public async Task<FileDownloadDto> DownloadFile(Guid fileId)
    {
        FileNode? file = await fileNodeRepository.GetAll()
            .Include(f => f.FileContent)
            .SingleOrDefaultAsync(f => f.Id == fileId);

        if (file == null)
        {
            throw new DocumentArchiveFileNotFoundException(fileId);
        }

        return new()
        {
            Content = file.FileContent?.Content ?? [],
            MimeType = file.MimeType,
            Name = Common.FilenameHelper.AddExtension(file.Name, file.Extension),
            SizeBytes = file.FileContent?.Content?.Length ?? 0,
        };
    }

    /// <inheritdoc/>
    public Task<FileDownloadDto> DownloadDirectory(Guid? directoryId, bool recursive)
    {
        Expression<Func<FileNode, bool>> fileFilter = f => true;
        // With recursive set to false, no subdirectory passes the filter, so only files directly
        // in the directory are packed.
        Expression<Func<DirectoryNode, bool>> directoryFilter = d => recursive;

        return fileArchiveBuildingSubservice.PackDirectory(directoryId, fileFilter, directoryFilter);
    }
    /// <inheritdoc/>
    public Task<FileDownloadDto> DownloadSelectedDirectoryItems(Guid? directoryId,
        IEnumerable<Guid> fileIds, IEnumerable<Guid> directoryIds)
    {
        ArgumentNullException.ThrowIfNull(fileIds);
        ArgumentNullException.ThrowIfNull(directoryIds);

        // Both id lists are captured by reference and are evaluated inside the query, so they must
        // not change until PackDirectory has finished.
        Expression<Func<FileNode, bool>> fileFilter = f => fileIds.Contains(f.Id);
        // Only subdirectories directly below directoryId are matched against directoryIds. A
        // selected directory brings in its whole subtree, with every file in it.
        Expression<Func<DirectoryNode, bool>> directoryFilter = d => directoryIds.Contains(d.Id);

        return fileArchiveBuildingSubservice.PackDirectory(directoryId, fileFilter, directoryFilter);
    }
}
