using BraneMex.Enums;

namespace MiviZo.RestApi.Contracts.Authentication
{
    /// <summary>
    /// Sign-in request of the REST API. The department station and resource are optional and pick
    /// what the session works for; the agent type tells which BraneMex agent signs in.
    /// </summary>
    public class AuthenticationRestApiContract
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public string Site { get; set; }

        public Guid? DepartmentStationId { get; set; }

        public Guid? ResourceId { get; set; }

        public AgentTypeEnum? BraneMexAgentType { get; set; }
    }
}
