/*
 * Asks to delete a planned message of a mission for a role. IsHardDelete is false when the request
 * omits it.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Messages;

public class DeletePlannedMessageContract
{
	[TranslatedRequired]
	public Guid? RoleId { get; set; }

	[TranslatedRequired]
	public Guid? MissionId { get; set; }

	[TranslatedRequired]
	public Guid? PlannedMessageId { get; set; }

	public bool IsHardDelete { get; set; }

	public IEnumerable<Guid> IdsToSkipDeletionFromDocumentArchive { get; set; }
}
