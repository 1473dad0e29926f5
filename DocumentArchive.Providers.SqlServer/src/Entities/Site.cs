using Framework.DataAccess.Entities;

namespace DocumentArchive.Providers.SqlServer.Entities;

/// <summary>
/// The site that owns archive rows; Code is unique.
/// </summary>
internal class Site : IEntity
{
    public Guid Id { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }

    public string Code { get; set; } = null!;

    public ICollection<FileNode> Files { get; set; } = new List<FileNode>();
    public ICollection<FileContent> FileContents { get; set; } = new List<FileContent>();
    public ICollection<FileThumbnail> FileThumbnails { get; set; } = new List<FileThumbnail>();
    public ICollection<DirectoryNode> DirectoryNodes { get; set; } = new List<DirectoryNode>();
}
