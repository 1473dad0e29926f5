/*
 * Result object for the map streaming job, holding only the inherited success flag.
 */
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Maps.Events.Access
{
    internal class MapStreamingResultDto : BaseJobItemResultDto
    {
        public MapStreamingResultDto()
        {
        }
    }
}
