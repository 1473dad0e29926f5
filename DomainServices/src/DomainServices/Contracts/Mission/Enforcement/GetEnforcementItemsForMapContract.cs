/*
 * Organogram area markers for the enforcement items on a map.
 */
using DomainServices.Dto.OrganogramAreas;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class GetEnforcementItemsForMapContract
    {
        public IEnumerable<OrganogramAreaMarkerDto> EnforcementItems { get; set; }
    }
}
