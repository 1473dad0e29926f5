/*
 * Returns the resources available to an organogram, together with a staff figure that arrives
 * already formatted as a string.
 */
using DomainServices.Contracts.Mission.Resources;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramAvailableResourcesContract
    {
        public List<GetResourceContract> Resources { get; set; }

        public string CalculatedStaff { get; set; }
    }
}
