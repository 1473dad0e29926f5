/*
 * Describes a map streaming request: its change type, the map and its owner, the requesting user
 * and client, an optional job item and the request DTO.
 */
using System;
using Common.Enums;
using DomainServices.Dto.Maps.Events.Access;

namespace Contracts.Maps
{
    public class MapStreamingRequestContract
    {
        public MapStreamingServiceTypeEnum ChangedType { get; set; }
        public Guid? MapId { get; set; }
        public Guid? JobItemId { get; set; }
        public string ClientName { get; set; }
        public Guid? UserId { get; set; }
        public Guid? MapOwnerUserId { get; set; }
        public string MapName { get; set; }
        public MapStreamingRequestDto Request { get; set; }
    }
}
