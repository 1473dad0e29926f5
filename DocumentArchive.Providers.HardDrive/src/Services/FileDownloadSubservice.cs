/*
 * Serves downloads. A single file is returned straight from its metadata node, while directory
 * downloads are turned into filter pairs for the archive builder.
 */
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Providers.HardDrive.Interfaces;
using DocumentArchive.Providers.HardDrive.Models;
using Common;
using DocumentArchive.Internals.Interfaces;

namespace DocumentArchive.Providers.HardDrive.Services;

internal class FileDownloadSubservice : IHardDriveFileDownloadSubservice
{
    private readonly IFileArchiveBuildingSubservice fileArchiveBuildingSubservice;
    private readonly IMetadataFileService<FileNode> metadataFileService;

    public FileDownloadSubservice(IFileArchiveBuildingSubservice fileArchiveBuildingSubservice, IMetadataFileService<FileNode> metadataFileService)
    {
        this.fileArchiveBuildingSubservice = fileArchiveBuildingSubservice;
        this.metadataFileService = metadataFileService;
    }

    public Task<FileDownloadDto> DownloadFile(Guid fileId)
    {
        var fileNode = metadataFileService.GetSingleById(fileId, "Content");
        if (fileNode == null)
        {
            throw new DocumentArchiveFileNotFoundException(fileId);
        }

        // The size is the content length, or 0 when the node holds no content.
        return Task.FromResult(new FileDownloadDto
        {
            Content = fileNode.Content,
            MimeType = fileNode.MimeType,
            Name = FilenameHelper.AddExtension(fileNode.Name, fileNode.Extension),
            SizeBytes = fileNode.Content?.Length ?? 0,
        });
    }

    public Task<FileDownloadDto> DownloadDirectory(Guid? directoryId, bool recursive)
    {
        // With recursive set to false no child directory passes, so only the directory's own files
        // are packed; with true every child directory is packed with its whole subtree.
        return fileArchiveBuildingSubservice.PackDirectory(directoryId, f => true, d => recursive);
    }

    public Task<FileDownloadDto> DownloadSelectedDirectoryItems(Guid? directoryId, IEnumerable<Guid> fileIds, IEnumerable<Guid> directoryIds)
    {
        if (fileIds is null)
            throw new ArgumentNullException(nameof(fileIds));
        if (directoryIds is null)
            throw new ArgumentNullException(nameof(directoryIds));

        // Ids are matched only at the first level: listed files directly in the directory and
        // listed child directories, whose nested content is then packed in full.
        return fileArchiveBuildingSubservice.PackDirectory(directoryId, f => fileIds.Contains(f.Id), d => directoryIds.Contains(d.Id));
    }
}
