/*
 * Maps a MissionPriority entity to a display shape, using a color contract that carries RGB
 * channels. A null entity produces an empty contract.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.MissionPriorities;

public class MissionPriorityContract
{
    public Guid? Id { get; set; }

    public string Name { get; set; } = null!;

    public string? CssClass { get; set; } = null!;

    public MissionPriorityColorEnumContract? Color { get; set; }

    public MissionPriorityContract()
    {

    }

    public MissionPriorityContract(MissionPriority? missionPriority)
    {
        // A null entity returns at once, leaving Id and Color null and Name unset despite its
        // non-nullable type.
        if (missionPriority == null) return;

		Id = missionPriority.Id;
		Name = missionPriority.Name;
		// Unreadable color attributes fall back to RGB 0,0,0 inside the color contract.
		Color = new MissionPriorityColorEnumContract(missionPriority.Color);
        CssClass = missionPriority.CssClass;
	}
}
