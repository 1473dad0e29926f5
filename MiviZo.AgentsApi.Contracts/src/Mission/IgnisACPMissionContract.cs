using System;
using MiviZo.AgentsApi.Contracts.Enums;

namespace MiviZo.AgentsApi.Contracts.Mission
{
    /// <summary>
    /// Mission sent by the IgnisACP agent, with the feed offset it was read at.
    /// </summary>
    public class IgnisACPMissionContract
    {
        public string ExternalId { get; set; }

        public MissionStatusAgentEnum Status { get; set; }

        public MissionTypeAgentEnum Type { get; set; }

        public int DispatchNumber { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string Definition { get; set; }

        public string Keyword { get; set; }

        public string ObjectName { get; set; }

        public string ObjectId { get; set; }

        public string Descritpion { get; set; }

        public string Detail { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public string AdditionalInformation { get; set; }

        public string Street { get; set; }

        public string StreetNumber { get; set; }

        public string PostalCode { get; set; }

        public string District { get; set; }

        public string City { get; set; }

        /// <summary>
        /// Position in the agent's feed, stored once the mission is saved
        /// </summary>
        public int Offset { get; set; }
    }
}
