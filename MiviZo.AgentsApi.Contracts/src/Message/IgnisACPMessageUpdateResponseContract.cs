using System;

namespace MiviZo.AgentsApi.Contracts.Message
{
    /// <summary>
    /// Reply to a message update from this agent, carrying the stored record's Guid.
    /// </summary>
    public class IgnisACPMessageUpdateResponseContract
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
