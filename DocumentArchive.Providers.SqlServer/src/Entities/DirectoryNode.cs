using System.ComponentModel.DataAnnotations;

using DocumentArchive.Providers.SqlServer.Entities.Interfaces;
using DomainServices.Interfaces.DocumentArchive;

namespace DocumentArchive.Providers.SqlServer.Entities;

/// <summary>
/// A folder of the archive. Its path is its id.
/// </summary>
internal class DirectoryNode : IDocumentArchiveEntity, IFilterableByDepartment
{
    public Guid Id { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }

    public Guid SiteId { get; set; }
    public Site Site { get; set; } = null!;

    public Guid FileCategory { get; set; }

    [Required]
    public string Name { get; set; } = null!;

    public bool UseOnMap { get; set; }
    public Guid? MainDepartmentId { get; set; }

    /// <summary>
    /// Null marks a folder at the archive root.
    /// </summary>
    public Guid? ParentDirectoryNodeId { get; set; }
    public DirectoryNode? ParentDirectoryNode { get; set; }

    public ICollection<DirectoryNode> Subdirectories { get; set; } = new List<DirectoryNode>();
    public ICollection<FileNode> Files { get; set; } = new List<FileNode>();
}
