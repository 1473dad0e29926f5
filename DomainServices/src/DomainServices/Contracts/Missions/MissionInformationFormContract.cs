/*
 * Bundles what a mission information form shows: the mission's own data plus lookup lists for
 * alarm keywords, alarm details, states, priorities, resources, districts and combined
 * category/type choices. The parameterless constructor leaves every member null. The mission
 * constructor builds MissionInformation from the entity and sets up empty lookup lists, but
 * MissionCategoryTypeList still stays null.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Mission.Resources;
using System.Collections.Generic;

namespace DomainServices.Contracts.Missions
{
    public class MissionInformationFormContract
    {
        public MissionInformationContract MissionInformation { get; set; }
        public List<AlarmKeywordContract> AlarmKeywords { get; set; }
        public List<AlarmDetailContract> AlarmDetails { get; set; }
        public List<MissionStateContract> MissionStates { get; set; }
        public List<MissionPriorityContract> MissionPriorities { get; set; }
        public List<FormResourceContract> MissionResources { get; set; }
        public List<DistrictContract> Districts { get; set; }
        public List<EnumContract<MissionCategoryAndTypeFlattened>> MissionCategoryTypeList { get; set; }

        public MissionInformationFormContract()
        {

        }

        public MissionInformationFormContract(DomainModel.Entitites.Mission mission)
        {
            // The mission feeds only MissionInformation. None of the lookup lists are read from
            // it.
            MissionInformation = new MissionInformationContract(mission);

            AlarmKeywords = new List<AlarmKeywordContract>();
            AlarmDetails = new List<AlarmDetailContract>();
            MissionStates = new List<MissionStateContract>();
            MissionPriorities = new List<MissionPriorityContract>();
            Districts = new List<DistrictContract>();
            MissionResources = new List<FormResourceContract>();
        }
    }
}
