/*
 * Result of one end-share job item; it adds nothing to the base result fields.
 */
using DomainServices.Dto.HostedServices;

namespace Services.Missions
{
    public class MissionEndShareResultDto : BaseJobItemResultDto
    {
        public MissionEndShareResultDto()
        {
        }
    }
}
