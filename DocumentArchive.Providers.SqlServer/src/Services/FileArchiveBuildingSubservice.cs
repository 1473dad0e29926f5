using System.IO.Compression;
using System.Linq.Expressions;
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Providers.SqlServer.DataAccess.Interfaces;
using DocumentArchive.Providers.SqlServer.Entities;
using DocumentArchive.Providers.SqlServer.Extensions;
using DocumentArchive.Providers.SqlServer.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace DocumentArchive.Providers.SqlServer.Services;

/// <summary>
/// Represents the file archive building subservice for the SQL providers.
/// </summary>
internal class FileArchiveBuildingSubservice : IFileArchiveBuildingSubservice
{
    /// <summary>
    /// Defines the format of the downloaded archive filename.
    /// </summary>
    private const string FilenameFormat = "FileDownload_{0:yyyyMMddTHHmmss}.zip";
    /// <summary>
    /// Provides access to <see cref="DirectoryNode"/> data.
    /// </summary>
    private readonly IDocumentArchiveEntitiesRepository<DirectoryNode> directoryNodeRepository;
    /// <summary>
    /// Provides access to <see cref="FileNode"/> data.
    /// </summary>
    private readonly IDocumentArchiveEntitiesRepository<FileNode> fileNodeRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="FileArchiveBuildingSubservice"/> class
    /// with the specified parameters.
    /// </summary>
    /// <param name="directoryNodeRepository">An object to set the <see cref="directoryNodeRepository" /> property value.</param>
    /// <param name="fileNodeRepository">An object to set the <see cref="fileNodeRepository" /> property value.</param>
    public FileArchiveBuildingSubservice(
        IDocumentArchiveEntitiesRepository<DirectoryNode> directoryNodeRepository,
        IDocumentArchiveEntitiesRepository<FileNode> fileNodeRepository)
    {
        this.directoryNodeRepository = directoryNodeRepository;
        this.fileNodeRepository = fileNodeRepository;
    }

    /// <inheritdoc/>
    public Task<FileDownloadDto> PackDirectoryFiles(Guid? directoryId)
        => PackDirectory(directoryId, f => true, d => false);

    /// <inheritdoc/>
    public async Task<FileDownloadDto> PackDirectory(Guid? directoryId, Expression<Func<FileNode, bool>> fileFilter, Expression<Func<DirectoryNode, bool>> directoryFilter)
    {
        ArgumentNullException.ThrowIfNull(fileFilter);
        ArgumentNullException.ThrowIfNull(directoryFilter);

        // All directories are loaded together with their Subdirectories in one query, so the tree
        // walk below does not need a query per directory.
        IEnumerable<DirectoryNode> allDirectories = await GetAllDirectories();

        // A null directoryId means the root level, which is never checked for existence. Any other
        // id must match a loaded directory.
        if (directoryId != null && allDirectories.All(d => d.Id != directoryId))
        {
            throw new DocumentArchiveDirectoryNotFoundException(directoryId.ToString()!);
        }

        using MemoryStream archiveStream = new();
        // The leaveOpen argument is true so the memory stream is still usable after the archive is
        // disposed. The archive must be disposed before ToArray runs, because disposal writes the
        // zip central directory.
        using (ZipArchive archive = new(archiveStream, ZipArchiveMode.Create, true))
        {
            IEnumerable<FileNode> files = await GetDirectoryFiles(directoryId, fileFilter);

            if (files.Any())
            {
                await archive.AddFilesToArchive(string.Empty, files);
            }

            // The directory filter is applied only to the first level below the start directory.
            // Deeper subdirectories are always included once their parent has been selected.
            var startLevelDirectories = allDirectories
                .Where(d => d.ParentDirectoryNodeId == directoryId)
                .Where(directoryFilter.Compile())
                .ToList();

            if (startLevelDirectories.Any())
            {
                Stack<(string Path, DirectoryNode Directory)> nodeStack = new();
                foreach (DirectoryNode directory in startLevelDirectories)
                {
                    // Each entry's path is relative to the start directory, so files placed
                    // directly in it go at the archive root.
                    nodeStack.Push((directory.Name, directory));
                }

                while (nodeStack.Count > 0)
                {
                    var (currentPath, currentDirectory) = nodeStack.Pop();

                    foreach (DirectoryNode subdirectory in currentDirectory.Subdirectories)
                        {
                            nodeStack.Push((Path.Combine(currentPath, subdirectory.Name), subdirectory));
                        }
                    
                    // Nested directories are packed without the file filter, so every file under a
                    // selected directory is included. A directory with no files adds no entries.
                    await archive.AddFilesToArchive(currentPath, await GetDirectoryFiles(currentDirectory.Id));
                }
            }
        }

        // If nothing matched, the result is still a valid zip archive, just an empty one.
        byte[] archiveBytes = archiveStream.ToArray();
        return new()
        {
            Name = string.Format(FilenameFormat, DateTime.UtcNow),
            MimeType = "application/zip",
            Content = archiveBytes,
            SizeBytes = archiveBytes.LongLength,
        };
    }

    /// <summary>
    /// Gets all <see cref="FileNode"/> instances in the specified directory.
    /// </summary>
    /// <param name="directoryId">Id of the directory to get files from.</param>
    /// <param name="fileFilter">An optional filter applied to the files.</param>
    /// <returns>All <see cref="FileNode"/> instances in the specified directory.</returns>
    private async Task<IEnumerable<FileNode>> GetDirectoryFiles(Guid? directoryId, Expression<Func<FileNode, bool>>? fileFilter = null)
    {
        var query = fileNodeRepository.GetAll()
            .Include(f => f.FileContent)
            .Where(f => f.ParentDirectoryNodeId == directoryId);

        if (fileFilter is not null)
        {
            query = query.Where(fileFilter);
        }

        return await query.ToListAsync();
    }
    /// <summary>
    /// Gets all <see cref="DirectoryNode"/> instances.
    /// </summary>
    private async Task<IEnumerable<DirectoryNode>> GetAllDirectories()
        => await directoryNodeRepository.GetAll()
        .Include(d => d.Subdirectories)
        .ToListAsync();
}
