/*
 * Wraps the organogram area markers, as a sequence of marker DTOs, for the map.
 */
using System.Collections.Generic;
using DomainServices.Dto.OrganogramAreas;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramAreasForMapContract
    {
        public IEnumerable<OrganogramAreaMarkerDto> OrganogramAreas { get; set; }
    }
}
