/*
 * Handles one queued change-status request by passing it to the resource mission notification
 * subservice and reporting whether that send succeeded.
 */
using DomainServices.Dto.Container.MissionResource;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Resources;
using System.Threading.Tasks;

namespace DomainServices.Services.Resources.Access
{
    internal class MissionResourceChangeStatusRequestHandler : IJobItemHandler<MissionResourceChangeStatusRequestDto, MissionResourceChangeStatusResultDto>
    {
        private IResourceMissionNotificationSubservice resourceMissionNotificationSubservice;

        public MissionResourceChangeStatusRequestHandler(IResourceMissionNotificationSubservice resourceMissionNotificationSubservice)
        {
            this.resourceMissionNotificationSubservice = resourceMissionNotificationSubservice;
        }

        public async Task<MissionResourceChangeStatusResultDto> Handle(MissionResourceChangeStatusRequestDto request)
        {
            // The awaited boolean becomes Success unchanged; there is no retry or catch, so an
            // exception from the send reaches the caller.
            var success = await resourceMissionNotificationSubservice.SendResourceMissionActivityNotification(request);

            return new MissionResourceChangeStatusResultDto { Success = success };
        }
    }
}
