/*
 * Enforcement organogram whose items are enforcement areas; the list starts empty.
 */
using DomainServices.Contracts.Mission.Organogram;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class GetEnforcementContract : GetOrganogramContract
    {
        public List<GetEnforcementAreaContract> OrganogramItems { get; set; } = [];
    }
}
