using System;

namespace MiviZo.AgentsApi.Contracts.Resources
{
    /// <summary>
    /// Reply to a mission update, carrying the stored record's Guid.
    /// </summary>
    public class MissionUpdateResponseContract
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
