/*
 * Reads the current licence and reports its expiration date with one enabled flag per Branemex
 * agent type. The list always has the same ten entries in the same order, and each flag is copied
 * from one boolean on the licence. An agent type without an entry here is left out of the result
 * rather than reported as disabled.
 */
using MiviZo.AgentsApi.Contracts.License;
using MiviZo.AgentsApi.Interfaces;
using BraneMex.Enums;
using DomainServices.Interfaces.Security.Licenses;

namespace MiviZo.AgentsApi.Services
{
    public class LicenseService : ILicenseService
    {
        /// <summary>
        /// The only dependency; the expiration date and every flag come from the single licence it
        /// returns.
        /// </summary>
        private readonly ILicenseManager licenseManager;
        public LicenseService(ILicenseManager licenseManager)
        {
            this.licenseManager = licenseManager;
        }

        /// <summary>
        /// The licence is fetched on every call; this service keeps no copy between requests.
        /// </summary>
        public async Task<BranemexAgentLicenseInformationContract> GetBranemexAgentLicenseInformation()
        {
            var license = await licenseManager.GetLicense();

            // Each entry pairs an agent type with a licence flag of a different name, for example
            // Email with MailSvcAgent and Seb with SebAgent; keep the pairs aligned when
            // adding types.
            return new BranemexAgentLicenseInformationContract
            {
                ExpirationDate = license.ExpirationDate,
                BranemexAgents = new List<BranemexAgentContract>
                {
                    new BranemexAgentContract { AgentTypeEnum = AgentTypeEnum.CommSvcAgent, Enabled = license.CommSvcAgent },
                    new BranemexAgentContract { AgentTypeEnum = AgentTypeEnum.Telematics, Enabled = license.TelematicsAgent },
                    new BranemexAgentContract { AgentTypeEnum = AgentTypeEnum.Email, Enabled = license.MailSvcAgent },
                    new BranemexAgentContract { AgentTypeEnum = AgentTypeEnum.IprSvc, Enabled = license.IprSvcAgent },
                    new BranemexAgentContract { AgentTypeEnum = AgentTypeEnum.Seb, Enabled = license.SebAgent },
                    new BranemexAgentContract { AgentTypeEnum = AgentTypeEnum.TetraPei, Enabled = license.TetraPei },
                    new BranemexAgentContract { AgentTypeEnum = AgentTypeEnum.Status3IT, Enabled = license.Status3IT },
                    new BranemexAgentContract { AgentTypeEnum = AgentTypeEnum.Cobra, Enabled = license.Cobra },
                    new BranemexAgentContract { AgentTypeEnum = AgentTypeEnum.IxraDexLvS, Enabled = license.IxraDexLvS },
                    new BranemexAgentContract { AgentTypeEnum = AgentTypeEnum.Divi, Enabled = license.Divi }
                }
            };
        }

    }
}
