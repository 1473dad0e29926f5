/*
 * Contract for packing a directory's content into a download DTO, either its files or a selection
 * chosen by file and directory filter expressions.
 */
using System.Linq.Expressions;
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Providers.HardDrive.Models;

namespace DocumentArchive.Providers.HardDrive.Interfaces;
internal interface IFileArchiveBuildingSubservice
{
    Task<FileDownloadDto> PackDirectoryFiles(Guid? directoryId);
    Task<FileDownloadDto> PackDirectory(
        Guid? directoryId,
        Expression<Func<FileNode, bool>> fileFilter,
        Expression<Func<DirectoryNode, bool>> directoryFilter);
}
