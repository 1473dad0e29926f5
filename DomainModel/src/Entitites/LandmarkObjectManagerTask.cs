/*
 * A numbered task about a landmark object, sent by one user to an optional recipient. It has a
 * status, an optional target inside the object's data given as tab, section and subsection, a note
 * and file attachments.
 */
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table("LandmarkObjectManagerTask")]
public class LandmarkObjectManagerTask : SitedEntity
{
    public int Number { get; set; }

    public LandmarkObject? LandmarkObject { get; set; }
    public Guid LandmarkObjectId { get; set; }

    public LandmarkObjectManagerTaskStatusEnum Status { get; set; }

    /// <summary>
    /// RecipientId is nullable, so a task may have no recipient. SenderId is not nullable.
    /// </summary>
    public User? Recipient { get; set; }
    public Guid? RecipientId { get; set; }

    public User? Sender { get; set; }
    public Guid SenderId { get; set; }

    public LandmarkObjectManagerTaskTabEnum? Tab { get; set; }
    public LandmarkObjectManagerTaskSectionEnum? Section { get; set; }
    public LandmarkObjectManagerTaskSubSectionEnum? SubSection { get; set; }
	
	/// <summary>
	/// SubSectionCustomName and SubSectionItemNumber narrow the target within the subsection. Both
	/// are optional.
	/// </summary>
	public string? SubSectionCustomName { get; set; }
	public int? SubSectionItemNumber { get; set; }

	public string? Note { get; set; }

    /// <summary>
    /// Attachments is null until it is loaded or assigned.
    /// </summary>
    public ICollection<LandmarkObjectManagerTaskAttachment>? Attachments { get; set; }
}
