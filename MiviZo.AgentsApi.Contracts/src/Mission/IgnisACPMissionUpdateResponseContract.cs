using System;

namespace MiviZo.AgentsApi.Contracts.Mission
{
    /// <summary>
    /// Reply to a mission update from this agent, carrying the stored record's Guid.
    /// </summary>
    public class IgnisACPMissionUpdateResponseContract
    {
        /// <summary>
        /// Success
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// Id zaznamu v databazi
        /// </summary>
        public Guid Id { get; set; }
    }
}
