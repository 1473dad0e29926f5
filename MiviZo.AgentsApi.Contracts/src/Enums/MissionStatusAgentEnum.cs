/*
 * Lists mission states as numbered values.
 */
namespace MiviZo.AgentsApi.Contracts.Enums
{
    public enum MissionStatusAgentEnum
    {
        /// <summary>
        /// Starting at 1 makes TakenOver 14 and leaves the default value 0 without a named member.
        /// </summary>
        Active = 1,
        Alarmed,
        Dispatched,
        Planned,
        Inspected,
        Finished,
        Cancelled,
        Draft,
        TransferredToCommand,
        Reserved,
        Competence,
        Closed,
        PreComplete,
        TakenOver
    }
}
