/*
 * Directory entry in the metadata store; its child collections are excluded from JSON and rebuilt
 * in memory by the metadata service from each child's parent id.
 */
using System.Text.Json.Serialization;
using DomainServices.Interfaces.DocumentArchive;

namespace DocumentArchive.Providers.HardDrive.Models;

internal class DirectoryNode : Node, IFilterableByDepartment
{
    [JsonIgnore]
    public ICollection<DirectoryNode> Subdirectories { get; set; } = null!;

    [JsonIgnore]
    public ICollection<FileNode> Files { get; set; } = null!;

    public bool UseOnMap { get; set; } = false;
    public Guid? MainDepartmentId { get; set; } = null;
    public Guid? MissionId { get; set; } = null;
}
