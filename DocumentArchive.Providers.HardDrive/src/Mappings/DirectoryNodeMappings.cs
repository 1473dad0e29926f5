/*
 * Extension method that turns a directory node into the directory metadata DTO, writing its Guid
 * ids as path strings; a null node throws ArgumentNullException.
 */
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Providers.HardDrive.Models;

namespace DocumentArchive.Providers.HardDrive.Mappings;

internal static class DirectoryNodeMappings
{
    public static DirectoryMetadataDto ToMetadataDto(this DirectoryNode directoryNode)
        => directoryNode is not null
            ? new DirectoryMetadataDto
            {
                DirectoryPath = directoryNode.Id.ToString(),
                ParentDirectoryPath = directoryNode.ParentDirectoryNodeId?.ToString(),
                DirectoryName = directoryNode.Name,
                MainDepartmentId = directoryNode.MainDepartmentId,
                UseOnMap = directoryNode.UseOnMap,
            }
            : throw new ArgumentNullException(nameof(directoryNode));
}
