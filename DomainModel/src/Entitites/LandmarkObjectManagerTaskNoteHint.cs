/*
 * A single stored text entry in the LandmarkObjectManagerTaskNoteHint table. Text may be null.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites;

[Table("LandmarkObjectManagerTaskNoteHint")]
public class LandmarkObjectManagerTaskNoteHint : SitedEntity
{
	public string? Text { get; set; }
}
