/*
 * Pairs one agent type with a flag saying whether it is enabled.
 */
using BraneMex.Enums;

namespace MiviZo.AgentsApi.Contracts.License
{
    public class BranemexAgentContract
    {
        public AgentTypeEnum AgentTypeEnum { get; set; }
        public bool Enabled { get; set; }
    }
}
