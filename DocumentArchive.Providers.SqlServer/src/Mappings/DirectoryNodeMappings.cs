using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Providers.SqlServer.Entities;

namespace DocumentArchive.Providers.SqlServer.Mappings;

internal static class DirectoryNodeMappings
{
    /// <summary>
    /// The directory's own metadata without its files and subdirectories. Its path is its id text.
    /// </summary>
    public static DirectoryMetadataDto ToShortMetadataDto(this DirectoryNode directoryNode)
        => directoryNode is not null
            ? new DirectoryMetadataDto
            {
                DirectoryPath = directoryNode.Id.ToString(),
                ParentDirectoryPath = directoryNode.ParentDirectoryNodeId?.ToString(),
                DirectoryName = directoryNode.Name,
                MainDepartmentId = directoryNode.MainDepartmentId,
                UseOnMap = directoryNode.UseOnMap,
                DateCreated = directoryNode.DateCreated,
                DateModified = directoryNode.DateModified,
            }
            : throw new ArgumentNullException(nameof(directoryNode));
}
