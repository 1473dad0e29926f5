using MiviZo.RestApi.Contracts.Branemex;
using Common.Enums;

namespace DomainModel.ChangeEvents
{
    /// <summary>
    /// Reports the status, identifier and version of a Branemex instance and its active agents.
    /// </summary>
    public class BranemexStatusChangeEvent : ChangeEventBase
    {
        public BranemexStatusEnum BranemexStatus { get; set; }
        public string BranemexIdentifier { get; set; }

        public string BranemexVersion { get; set; }

        public DateTime UpdateDate { get; set; }

        public List<AgentStatusDto> ActiveAgentStatus { get; set; }
    }
}
