/*
 * Background job item for an overtaking request between two users on a mission map, with a
 * deadline. The base class gives each instance a new job item id and stores the site id. All other
 * values here are fixed by the constructor.
 */
using System;

using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Maps.Events.Access
{
    public class CulOvertakingRequestDto : BaseJobItemDto
    {
        public Guid MapId { get; }
        public Guid MissionId { get; }
        public Guid RequestedUserId { get; }
        public Guid OvertakingUserId { get; }
        public DateTime Deadline { get; }

        public CulOvertakingRequestDto(Guid siteId, Guid missionId, Guid mapId, Guid requestedUserId,
            Guid overtakingUserId, DateTime deadline) : base(siteId)
        {
            MissionId = missionId;
            MapId = mapId;
            RequestedUserId = requestedUserId;
            OvertakingUserId = overtakingUserId;
            Deadline = deadline;
        }

        /// <summary>
        /// The key is the requested user rather than the map, unlike the map overtaking and map
        /// streaming requests.
        /// </summary>
        public override Guid GetKeyId() => RequestedUserId;
    }
}
