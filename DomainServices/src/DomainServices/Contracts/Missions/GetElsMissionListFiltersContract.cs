/*
 * Holds the option lists and selections for filtering the Els mission list: keywords, definitions,
 * states, types, categories, stations and multi-mission states.
 */
using Common.Enums.EntityEnums;
using Common.Enums;

namespace DomainServices.Contracts.Missions;

public class GetElsMissionListFiltersContract
{
    public List<string?> AlarmKeyword { get; set; }
    /// <summary>
    /// Its setter is internal, so only code in this assembly can fill the definition list, while
    /// the other lists are publicly settable.
    /// </summary>
    public List<string?> AlarmDefinition { get; internal set; }
    public List<EnumContract<MissionStateLabelEnum>> MissionState { get; set; }
    public List<EnumContract<MissionTypeEnum>> MissionTypes { get; set; }
    public List<EnumContract<ElsMissionTypeEnum>> ElsMissionTypes { get; set; }
    public List<EnumContract<MissionCategoryEnum>> MissionCategories { get; set; }
    /// <summary>
    /// A single category value rather than a list.
    /// </summary>
    public MissionCategoryEnum ExpandedCategory { get; set; }

    public List<Guid> DepartmentStations { get; set; }

    public List<EnumContract<MissionStateEnum>> MultiMissionState { get; set; }
}
