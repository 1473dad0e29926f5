/*
 * Stored file entry whose metadata is serialized to JSON while its bytes live in a separate file
 * named by the node id, loaded into Content only on request.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using DomainServices.Interfaces.DocumentArchive;


namespace DocumentArchive.Providers.HardDrive.Models;


internal class FileNode : Node, IFilterableByDepartment
{
    public bool IsFavourite { get; set; }

    public Guid CreatedByUserId { get; set; }
    public string? CreatedByUserName { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }
    
    [Required]
    public string Extension { get; set; } = null!;

    [Required]
    public string MimeType { get; set; } = null!;

    [JsonIgnore]
    public byte[]? Content { get; set; }

    /// <summary>
    /// A node carries 100 and true here unless a caller sets other values; the mapping copies them
    /// as Completed and GeneratingEventsCompleted.
    /// </summary>
    public int Completed { get; set; } = 100;
    public bool GeneratingShareEventsCompleted { get; set; } = true;
    
    public Guid? MissionId { get; set; } = null;
    public Guid? MainDepartmentId { get; set; } = null;
}
