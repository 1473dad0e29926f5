/*
 * Supplies the agent license information that the license settings endpoint returns.
 */
using MiviZo.AgentsApi.Contracts.License;

namespace MiviZo.AgentsApi.Interfaces;

public interface ILicenseService
{
	Task<BranemexAgentLicenseInformationContract> GetBranemexAgentLicenseInformation();
}
