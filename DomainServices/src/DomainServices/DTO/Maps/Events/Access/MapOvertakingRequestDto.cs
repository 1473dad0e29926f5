/*
 * Background job item for an overtaking request on a mission map between a requested user and an
 * overtaking user, with a deadline. The base class assigns a new job item id to each instance and
 * stores the site id.
 */
using System;

using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Maps.Events.Access
{
    public class MapOvertakingRequestDto : BaseJobItemDto
    {
        public Guid MissionId { get; }
        public Guid MapId { get; }
        public Guid RequestedUserId { get; }
        public Guid OvertakingUserId { get; }
        public DateTime Deadline { get; }

        /// <summary>
        /// This is the only value here with a public setter, so it can change after construction
        /// while the other values stay fixed.
        /// </summary>
        public bool IsMapSupportingGeolocation { get; set; }

        public MapOvertakingRequestDto(Guid siteId, Guid missionId, Guid mapId, Guid requestedUserId,
            Guid overtakingUserId, DateTime deadline, bool isMapSupportingGeolocation) : base(siteId)
        {
            MissionId = missionId;
            MapId = mapId;
            RequestedUserId = requestedUserId;
            OvertakingUserId = overtakingUserId;
            Deadline = deadline;
            IsMapSupportingGeolocation = isMapSupportingGeolocation;
        }

        /// <summary>
        /// The key is MapId, so every request for the same map shares one key.
        /// </summary>
        public override Guid GetKeyId()
        {
            return MapId;
        }
    }
}
