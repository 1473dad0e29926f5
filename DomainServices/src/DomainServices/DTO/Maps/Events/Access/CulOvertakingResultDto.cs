/*
 * Result object for the Cul overtaking job, holding only the inherited success flag.
 */
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Maps.Events.Access
{
    internal class CulOvertakingResultDto : BaseJobItemResultDto
    {
        public CulOvertakingResultDto()
        {
        }
    }
}
