/*
 * Lists mission types as numbered values.
 */
namespace MiviZo.AgentsApi.Contracts.Enums
{
    public enum MissionTypeAgentEnum
    {
        /// <summary>
        /// Starting at 1 makes Disaster 13 and leaves the default value 0 unnamed.
        /// </summary>
        Standard = 1,
        SpecialOperation,
        Fire,
        Technical,
        Hazmat,
        EMS,
        Other,
        FireService,
        FireEmergencyMedical,
        TechnicalRescue,
        NLA,
        Transport,
        Disaster
    }
}
