/*
 * Handles each end-share job item by having the mission share service remove expired share
 * configurations, then reports success in a result object.
 */
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Missions;

namespace Services.Missions
{
    public class MissionEndShareHandler : IJobItemHandler<Dto.Missions.MissionEndShareDto,
        MissionEndShareResultDto>
    {
        private readonly IMissionShareService missionShareService;

        public MissionEndShareHandler(IMissionShareService missionShareService)
        {
            this.missionShareService = missionShareService;
        }
        public async Task<MissionEndShareResultDto> Handle(Dto.Missions.MissionEndShareDto jobItem)
        {
             // The job item's contents are not read here. If the removal throws, the exception
             // leaves Handle before any result is built.
             await missionShareService.RemoveExpiredShareConfiguration();
        
            return new MissionEndShareResultDto()
            {
                Success = true
            };
        }
    }
}
