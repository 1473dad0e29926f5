/*
 * Result object for the map overtaking job, holding only the inherited success flag.
 */
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Maps.Events.Access
{
    internal class MapOvertakingResultDto : BaseJobItemResultDto
    {
        public MapOvertakingResultDto()
        {
        }
    }
}
