/*
 * Bundles the option lists and one default value needed to fill a mission form. The constructor
 * starts every list empty, so a new instance never exposes null lists;
 * DefaultResourceMaxMissionTimeInHours stays 0 until set.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.MissionPriorities;

namespace DomainServices.Contracts.Missions;

public class GetMissionFormContract
{

    public List<AlarmKeywordContract> AlarmKeywords { get; set; }
    public List<AlarmDetailContract> AlarmDetails { get; set; }
    public List<EnumContract<MissionCategoryAndTypeFlattened>> MissionCategoryTypeList { get; set; }
    /// <summary>
    /// Expressed in hours, matching the MaxTime fields of MissionInformationContract, which also
    /// hold hours.
    /// </summary>
    public int DefaultResourceMaxMissionTimeInHours { get; set; }

    public GetMissionFormContract()
    {
        AlarmKeywords = new List<AlarmKeywordContract>();
        AlarmDetails = new List<AlarmDetailContract>();
        MissionCategoryTypeList = new List<EnumContract<MissionCategoryAndTypeFlattened>>();
    }
}
