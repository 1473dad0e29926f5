using System.ComponentModel.DataAnnotations;

using DocumentArchive.Providers.SqlServer.Entities.Interfaces;
using DomainServices.Interfaces.DocumentArchive;

namespace DocumentArchive.Providers.SqlServer.Entities;

/// <summary>
/// A stored file. Its content and thumbnail are kept in their own rows that share its id.
/// </summary>
internal class FileNode : IDocumentArchiveEntity, IFilterableByDepartment
{
    public Guid Id { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }

    public Guid SiteId { get; set; }
    public Site Site { get; set; } = null!;

    public Guid FileCategory { get; set; }

    [Required]
    public string Name { get; set; } = null!;

    [Required]
    public string Extension { get; set; } = null!;

    [Required]
    public string MimeType { get; set; } = null!;

    public long SizeBytes { get; set; }

    public bool IsFavourite { get; set; }

    public Guid CreatedByUserId { get; set; }
    public string? CreatedByUserName { get; set; }

    /// <summary>
    /// 100 means complete.
    /// </summary>
    public int Completed { get; set; } = 100;
    public bool GeneratingShareEventsCompleted { get; set; } = true;

    public Guid? MainDepartmentId { get; set; }
    public Guid? MissionId { get; set; }

    public bool ShowToUserOnMap { get; set; }

    /// <summary>
    /// Null marks a file at the archive root.
    /// </summary>
    public Guid? ParentDirectoryNodeId { get; set; }
    public DirectoryNode? ParentDirectoryNode { get; set; }

    public FileContent? FileContent { get; set; }
    public FileThumbnail? FileThumbnail { get; set; }
}
