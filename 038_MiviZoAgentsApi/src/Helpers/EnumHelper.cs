using MiviZo.AgentsApi.Contracts.Enums;
using Common.Enums.EntityEnums;

namespace MiviZo.AgentsApi.Helpers
{
    /// <summary>
    /// Maps agent-facing enums to the domain enums member by member, so the numeric values of the
    /// two enums do not need to match.
    /// </summary>
    public static class EnumHelper
    {
        public static MissionStateEnum GetMissionStateEnum(MissionStatusAgentEnum missionStatusAgentEnum)
        {
            // Any value not listed, including undefined casts, falls back to Draft instead of
            // throwing.
            return missionStatusAgentEnum switch
            {
                MissionStatusAgentEnum.Draft => MissionStateEnum.Draft,
                MissionStatusAgentEnum.TransferredToCommand => MissionStateEnum.TransferredToCommand,
                MissionStatusAgentEnum.Reserved => MissionStateEnum.Reserved,
                MissionStatusAgentEnum.Competence => MissionStateEnum.Competence,
                MissionStatusAgentEnum.Closed => MissionStateEnum.Closed,
                MissionStatusAgentEnum.PreComplete => MissionStateEnum.PreComplete,
                MissionStatusAgentEnum.TakenOver => MissionStateEnum.TakenOver,
                _ => MissionStateEnum.Draft
            };
        }

        public static MissionTypeEnum GetMissionTypeEnum(MissionTypeAgentEnum missionTypeAgentEnum)
        {
            // Any value not listed falls back to Fire, so a new agent mission type silently
            // becomes Fire until it is mapped here.
            return missionTypeAgentEnum switch
            {
                MissionTypeAgentEnum.Fire => MissionTypeEnum.Fire,
                MissionTypeAgentEnum.FireService => MissionTypeEnum.FireService,
                MissionTypeAgentEnum.FireEmergencyMedical => MissionTypeEnum.FireEmergencyMedical,
                MissionTypeAgentEnum.TechnicalRescue => MissionTypeEnum.TechnicalRescue,
                MissionTypeAgentEnum.NLA => MissionTypeEnum.NLA,
                MissionTypeAgentEnum.Transport => MissionTypeEnum.Transport,
                MissionTypeAgentEnum.Disaster => MissionTypeEnum.Disaster,
                _ => MissionTypeEnum.Fire
            };
        }
    };
}
