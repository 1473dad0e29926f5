/*
 * Lists per-agent enabled flags with an optional expiration date; both may be null.
 */
using System;
using System.Collections.Generic;

namespace MiviZo.AgentsApi.Contracts.License
{
    public class BranemexAgentLicenseInformationContract
    {
        public List<BranemexAgentContract>? BranemexAgents { get; set; }
        public DateTime? ExpirationDate { get; set; }
    }
}
