/*
 * Bundles option lists for a form covering several missions. No property has an initializer, so
 * each list is null until assigned.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.MissionPriorities;

namespace DomainServices.Contracts.Missions;

public class GetMultipleMissionFormContract
{
    public List<AlarmKeywordContract> AlarmKeywords { get; set; }

    public List<AlarmDetailContract> AlarmDetails { get; set; }

    public List<MissionPriorityContract> MissionPriorities { get; set; }

    public List<EnumContract<MissionCategoryAndTypeFlattened>> MissionCategoryTypeList { get; set; }
}
