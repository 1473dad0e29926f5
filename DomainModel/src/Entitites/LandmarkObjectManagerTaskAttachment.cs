/*
 * A file attached to a manager task. It references a document archive entry and has a file
 * category and an optional external id of at most 250 characters.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace DomainModel.Entitites;

[Table("LandmarkObjectManagerTaskAttachment")]
public class LandmarkObjectManagerTaskAttachment : SitedEntity
{
	public FileCategoryEnum FileCategory { get; set; }

	public Guid DocumentArchiveFileId { get; set; }

	/// <summary>
	/// The task key and the navigation are hidden from Newtonsoft JSON, so a serialized task's
	/// attachments do not point back to the task.
	/// </summary>
	[JsonIgnore]
	public Guid LandmarkObjectManagerTaskId { get; set; }

	[JsonIgnore]
	public LandmarkObjectManagerTask? LandmarkObjectManagerTask { get; set; }

	[StringLength(250)]
	public string? ExternalId { get; set; }
}
