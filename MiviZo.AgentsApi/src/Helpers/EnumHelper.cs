/*
 * Converts the agent-side mission status and mission type enums into the domain's MissionStateEnum
 * and MissionTypeEnum with switch expressions. Both conversions give a domain value for every
 * input, out-of-range casts included, so callers get no exception to handle.
 */
using MiviZo.AgentsApi.Contracts.Enums;
using Common.Enums.EntityEnums;

namespace MiviZo.AgentsApi.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// The pairs follow meaning, not names: for example Reserved becomes Accepted, Competence
        /// becomes InProgress and TakenOver becomes Active.
        /// </summary>
        public static MissionStateEnum GetMissionStateEnum(MissionStatusAgentEnum missionStatusAgentEnum)
        {
            // Any value not listed, including undefined casts, falls back to Planned instead of
            // throwing.
            return missionStatusAgentEnum switch
            {
                MissionStatusAgentEnum.Draft => MissionStateEnum.Planned,
                MissionStatusAgentEnum.TransferredToCommand => MissionStateEnum.Shared,
                MissionStatusAgentEnum.Reserved => MissionStateEnum.Accepted,
                MissionStatusAgentEnum.Competence => MissionStateEnum.InProgress,
                MissionStatusAgentEnum.Closed => MissionStateEnum.Finished,
                MissionStatusAgentEnum.PreComplete => MissionStateEnum.ReadyToClose,
                MissionStatusAgentEnum.TakenOver => MissionStateEnum.Active,
                _ => MissionStateEnum.Planned
            };
        }

        public static MissionTypeEnum GetMissionTypeEnum(MissionTypeAgentEnum missionTypeAgentEnum)
        {
            // Any unlisted value falls back to Fire, so an unknown type cannot be told apart from
            // a real Fire mission. The pairs follow meaning, not names: for example
            // FireEmergencyMedical becomes EMS and Disaster becomes SpecialOperation.
            return missionTypeAgentEnum switch
            {
                MissionTypeAgentEnum.Fire => MissionTypeEnum.Fire,
                MissionTypeAgentEnum.FireService => MissionTypeEnum.Standard,
                MissionTypeAgentEnum.FireEmergencyMedical => MissionTypeEnum.EMS,
                MissionTypeAgentEnum.TechnicalRescue => MissionTypeEnum.Technical,
                MissionTypeAgentEnum.NLA => MissionTypeEnum.Other,
                MissionTypeAgentEnum.Transport => MissionTypeEnum.Hazmat,
                MissionTypeAgentEnum.Disaster => MissionTypeEnum.SpecialOperation,
                _ => MissionTypeEnum.Fire
            };
        }
    };
}
