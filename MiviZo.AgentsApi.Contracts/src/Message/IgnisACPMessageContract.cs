using System;

namespace MiviZo.AgentsApi.Contracts.Message
{
    /// <summary>
    /// Message sent by the IgnisACP agent for a mission, with the feed offset it was read at.
    /// </summary>
    public class IgnisACPMessageContract
    {
        /// <summary>
        /// External id of the mission the message belongs to
        /// </summary>
        public string MissionExternalId { get; set; }

        /// <summary>
        /// External id of the message
        /// </summary>
        public string MessageExternalId { get; set; }

        public string Text { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        /// <summary>
        /// Position in the agent's feed, stored once the message is saved
        /// </summary>
        public int Offset { get; set; }
    }
}
