namespace DocumentArchive.Providers.HardDrive.Models;

/// <summary>
/// Root object of file containing metadata of all existing files and folders
/// </summary>
internal class MetadataFile
{
    /// <summary>
    /// Both maps are keyed by node id, which also names the file content on disk.
    /// </summary>
    public IDictionary<Guid, DirectoryNode> Directories { get; set; }
    public IDictionary<Guid, FileNode> Files { get; set; }

    public MetadataFile()
    {
        Directories = new Dictionary<Guid, DirectoryNode>();
        Files = new Dictionary<Guid, FileNode>();
    }
}
