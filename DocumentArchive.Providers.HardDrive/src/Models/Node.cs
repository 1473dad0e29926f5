/*
 * Shared base for stored directories and files: Guid identity, name, category, and a parent link
 * persisted as an id, with the object reference rebuilt in memory.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace DocumentArchive.Providers.HardDrive.Models;

internal abstract class Node
{
    public Guid Id { get; set; }

    [Required]
    public string Name { get; set; } = null!;

    public Guid FileCategory { get; set; } = Guid.Empty;

    public Guid? ParentDirectoryNodeId { get; set; }

    [JsonIgnore]
    public DirectoryNode? ParentDirectoryNode { get; set; }
}
