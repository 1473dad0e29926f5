/*
 * Damage markers to draw on a mission map.
 */
using DomainServices.Dto.Damages;

namespace DomainServices.Contracts.Mission.Damages
{
    public class GetDamagesForMapContract
    {
        public IEnumerable<DamageMarkerDto> Damages { get; set; }
    }
}
