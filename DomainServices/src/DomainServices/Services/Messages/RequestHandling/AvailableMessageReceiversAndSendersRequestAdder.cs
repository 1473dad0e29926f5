/*
 * Queues one receivers-and-senders request for each active mission of the caller's current site
 * into a shared container, which lists them by creation date. The site is resolved through the
 * session manager before missions are looked up, so every queued request carries the same site
 * whose missions were read.
 */
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Security.Sessions;

namespace DomainServices.Services.Messages.RequestHandling
{
    internal class AvailableMessageReceiversAndSendersRequestAdder : IAvailableMessageReceiversAndSendersRequestAdder
    {
        private readonly IAvailableMessageReceiversAndSendersRequestContainer availableMessageReceiversAndSendersRequestContainer;
        private readonly IUserSessionManager userSessionManager;

        public AvailableMessageReceiversAndSendersRequestAdder(IAvailableMessageReceiversAndSendersRequestContainer availableMessageReceiversAndSendersRequestContainer, IUserSessionManager userSessionManager)
        {
            this.availableMessageReceiversAndSendersRequestContainer = availableMessageReceiversAndSendersRequestContainer;
            this.userSessionManager = userSessionManager;
        }

        public async Task AddForAllActiveMissions()
        {
            var siteId = await userSessionManager.GetCurrentSiteIdAuthorized();
            var missionIds = await userSessionManager.GetIdsOfActiveMissions(siteId);
            foreach (var missionId in missionIds)
            {
                // Requests are keyed by mission id, so what happens to a mission that is already
                // queued is up to the container; an empty mission list adds nothing.
                availableMessageReceiversAndSendersRequestContainer.TryAdd(missionId, new AvailableMessageReceiversAndSendersRequestDto(missionId, siteId));
            }
        }
    }
}
