using DocumentArchive.Providers.SqlServer.Entities.Interfaces;

namespace DocumentArchive.Providers.SqlServer.Entities;

/// <summary>
/// Content of a file; its id is the id of its <see cref="FileNode"/>.
/// </summary>
internal class FileContent : IDocumentArchiveEntity
{
    public Guid Id { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }

    public Guid SiteId { get; set; }
    public Site Site { get; set; } = null!;

    public Guid FileCategory { get; set; }

    public byte[] Content { get; set; } = Array.Empty<byte>();

    public FileNode File { get; set; } = null!;
}
