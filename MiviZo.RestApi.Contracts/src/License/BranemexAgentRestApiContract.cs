/*
 * Licence entry pairing an agent type with whether it is enabled.
 */
using BraneMex.Enums;

namespace MiviZo.RestApi.Contracts.License
{
    public class BranemexAgentRestApiContract
    {
        public AgentTypeEnum AgentTypeEnum { get; set; }
        public bool Enabled { get; set; }
    }
}
