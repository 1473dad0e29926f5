/*
 * Wraps each mission priority in a MissionPriorityContract and adds the full list of priority
 * colors for a grid view. The color list does not depend on which priorities are passed.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.MissionPriorities;

public class GridDataContract
{
    public List<MissionPriorityContract>? MissionPriorities { get; set; }
    public List<MissionPriorityColorEnumContract>? Colors { get; set; }

    public GridDataContract(List<MissionPriority> missionPriorities)
    {
        MissionPriorities = missionPriorities.Select(missionPriority => new MissionPriorityContract(missionPriority)).ToList();
        // The `global::` prefix is needed because, inside this namespace, a bare `Common` would
        // resolve to DomainServices.Contracts.Common instead of the root Common namespace.
        Colors = global::Common.Enums.EntityEnums.MissionPriorityColorEnumHelper.GetMissionPriorityColors().Select(colorEnum => new MissionPriorityColorEnumContract(colorEnum)).ToList();
	}
}
