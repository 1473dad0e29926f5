/*
 * Builds an in-memory zip of a directory from the metadata store. The requested directory's files,
 * narrowed by the file filter, go to the archive root. The directory filter then picks which
 * direct child directories to include, and each picked one is added with all its nested
 * subdirectories and files, unfiltered, under entry paths built from directory names. The result
 * is returned as a zip download named after the current UTC time.
 */
using System.IO.Compression;
using System.Linq.Expressions;
using DocumentArchive.Providers.HardDrive.Interfaces;
using DocumentArchive.Providers.HardDrive.Models;
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Providers.HardDrive.Extensions;

namespace DocumentArchive.Providers.HardDrive.Services;

internal class FileArchiveBuildingSubservice : IFileArchiveBuildingSubservice
{
    private readonly IMetadataFileService<DirectoryNode> metadataDirectoryService;
    private readonly IMetadataFileService<FileNode> metadataFileService;

    private const string FilenameFormat = "FileDownload_{0:yyyyMMddTHHmmss}.zip";

    public FileArchiveBuildingSubservice(IMetadataFileService<DirectoryNode> metadataDirectoryService,
        IMetadataFileService<FileNode> metadataFileService)
    {
        this.metadataDirectoryService = metadataDirectoryService;
        this.metadataFileService = metadataFileService;
    }

    public Task<FileDownloadDto> PackDirectoryFiles(Guid? directoryId)
    {
        // Takes only the directory's own files, since the directory filter rejects every child.
        return PackDirectory(directoryId, f => true, d => false);
    }

    public async Task<FileDownloadDto> PackDirectory(Guid? directoryId,
        Expression<Func<FileNode, bool>> fileFilter, Expression<Func<DirectoryNode, bool>> directoryFilter)
    {
        if (fileFilter is null)
            throw new ArgumentNullException(nameof(fileFilter));
        if (directoryFilter is null)
            throw new ArgumentNullException(nameof(directoryFilter));

        var allDirectories = await GetAllDirectories();

        // A null id means the top level and needs no existence check.
        if (directoryId.HasValue && allDirectories.All(d => d.Id != directoryId))
        {
            throw new DocumentArchiveDirectoryNotFoundException(directoryId.ToString());
        }

        using var archiveStream = new MemoryStream();
        // The zip leaves its stream open and is closed at the end of this block, so its contents
        // are complete before the bytes are copied out below.
        using (var archive = new ZipArchive(archiveStream, ZipArchiveMode.Create, true))
        {
            var files = await GetDirectoryFiles(directoryId, fileFilter);
            if (files.Any())
            {
                // An empty prefix places these files at the root of the archive.
                await archive.AddFilesToArchive(string.Empty, files);
            }

            var startLevelDirectories = allDirectories
                .Where(d => d.ParentDirectoryNodeId == directoryId)
                .Where(directoryFilter.Compile())
                .ToList();

            if (startLevelDirectories.Any())
            {
                // Depth-first walk in which each entry pairs a directory with its path inside the
                // archive, such as "A" for a child and "A" combined with "B" for its subdirectory
                // B, using the Path.Combine separator.
                var nodeStack = new Stack<(string, DirectoryNode)>();
                foreach (var directory in startLevelDirectories)
                {
                    nodeStack.Push((directory.Name, directory));
                }

                while (nodeStack.Count > 0)
                {
                    var (currentPath, currentDirectory) = nodeStack.Pop();

                    foreach (var subdirectory in currentDirectory.Subdirectories)
                    {
                        nodeStack.Push((Path.Combine(currentPath, subdirectory.Name), subdirectory));
                    }

                    // Nested directories get no file filter, so every file in them is packed.
                    await archive.AddFilesToArchive(currentPath,
                        await GetDirectoryFiles(currentDirectory.Id));
                }
            }
        }

        var archiveBytes = archiveStream.ToArray();

        return new FileDownloadDto
        {
            Name = string.Format(FilenameFormat, DateTime.UtcNow),
            MimeType = "application/zip",
            Content = archiveBytes,
            SizeBytes = archiveBytes.Length
        };
    }

    /// <summary>
    /// A null filter keeps every file with the given parent id.
    /// </summary>
    private Task<IEnumerable<FileNode>> GetDirectoryFiles(Guid? directoryId, Expression<Func<FileNode, bool>>? fileFilter = null)
    {
        var query = metadataFileService.GetAll("Content").Where(f => f.ParentDirectoryNodeId == directoryId);
        if (fileFilter != null)
        {
            query = query.Where(fileFilter);
        }

        return Task.FromResult<IEnumerable<FileNode>>(query.ToList());
    }

    private Task<IEnumerable<DirectoryNode>> GetAllDirectories()
    {
        return Task.FromResult<IEnumerable<DirectoryNode>>(metadataDirectoryService.GetAll("Subdirectories").ToList());
    }
}
