/*
 * Names the mission and the sending role for a simulation timer status message; both are marked
 * required.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Messages;

public class AddSimulationTimerStatusMessageContract
{
	[TranslatedRequired]
	public Guid? MissionId { get; set; }

	[TranslatedRequired]
	public Guid? SenderRoleId { get; set; }
}
