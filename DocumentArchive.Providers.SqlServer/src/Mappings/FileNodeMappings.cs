using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Providers.SqlServer.Entities;

namespace DocumentArchive.Providers.SqlServer.Mappings;

internal static class FileNodeMappings
{
    public static FileMetadataDto ToMetadataDto(this FileNode fileNode)
        => fileNode is not null
            ? new FileMetadataDto
            {
                Id = fileNode.Id,
                DirectoryPath = fileNode.ParentDirectoryNodeId?.ToString(),
                FileCategory = fileNode.FileCategory,
                Extension = fileNode.Extension,
                IsFavourite = fileNode.IsFavourite,
                CreatedByUserId = fileNode.CreatedByUserId,
                CreatedByUserName = fileNode.CreatedByUserName,
                MimeType = fileNode.MimeType,
                Name = fileNode.Name,
                SizeBytes = fileNode.SizeBytes,
                MainDepartmentId = fileNode.MainDepartmentId,
                Completed = fileNode.Completed,
                DateCreated = fileNode.DateCreated,
                DateModified = fileNode.DateModified,
                GeneratingEventsCompleted = fileNode.GeneratingShareEventsCompleted,
                MissionId = fileNode.MissionId,
            }
            : throw new ArgumentNullException(nameof(fileNode));
}
