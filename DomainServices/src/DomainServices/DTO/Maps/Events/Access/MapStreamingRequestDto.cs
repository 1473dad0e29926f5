/*
 * Background job item for a streaming request on a mission map, sent from one user to another with
 * a deadline. All values are set once in the constructor, and the base class adds a new job item
 * id and the site id.
 */
using System;

using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Maps.Events.Access
{
    public class MapStreamingRequestDto : BaseJobItemDto
    {
        public Guid MissionId { get; }
        public Guid MapId { get; }
        public Guid RequestReceivingUserId { get; }
        public Guid RequestSendingUserId { get; }
        public DateTime Deadline { get; }

        public MapStreamingRequestDto(Guid siteId, Guid missionId, Guid mapId,
            Guid requestReceivingUserId, Guid requestSendingUserId, DateTime deadline) : base(siteId)
        {
            MissionId = missionId;
            MapId = mapId;
            RequestReceivingUserId = requestReceivingUserId;
            RequestSendingUserId = requestSendingUserId;
            Deadline = deadline;
        }

        /// <summary>
        /// The key is MapId, as in the map overtaking request, so items for one map share a key.
        /// </summary>
        public override Guid GetKeyId()
        {
            return MapId;
        }
    }
}
