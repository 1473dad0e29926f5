/*
 * Packs a directory's files into one download result. A null directory id is accepted, and the
 * filtered variant takes expression predicates over file and directory entities.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Providers.SqlServer.Entities;
using DocumentArchive.Providers.SqlServer.Services;

namespace DocumentArchive.Providers.SqlServer.Interfaces;
internal interface IFileArchiveBuildingSubservice
{
    Task<FileDownloadDto> PackDirectoryFiles(Guid? directoryId);

    Task<FileDownloadDto> PackDirectory(
        Guid? directoryId,
        Expression<Func<FileNode, bool>> fileFilter,
        Expression<Func<DirectoryNode, bool>> directoryFilter);
}
