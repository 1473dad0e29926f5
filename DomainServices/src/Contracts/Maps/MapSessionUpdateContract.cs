/*
 * Describes a map session change for a site, mission and map. It holds the change type, the acting
 * and previous user, the client name, geolocation support, the mission's users, and a concurrent
 * dictionary of user access lists keyed by Guid.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using DomainServices.Security;

namespace Contracts.Maps
{
    public class MapSessionUpdateContract
    {
        public MapSessionUpdateContract()
        {
        }

        public Guid? SiteId { get; set; }
        
        public Enums.MapSessionChangedTypeEnum ChangedType { get; set; }
        public Guid? MissionId { get; set; }
        public Guid? MapId { get; set; }
        public Guid? UserId { get; set; }
        public string ClientName { get; set; }
        public List<UserMapAccessInfo> MissionUsers { get; set; }
        public bool IsMapSupportingGeolocation { get; set; }
        public Guid? PreviousUserId { get; set; }
        public ConcurrentDictionary<Guid, List<UserMapAccessInfo>> MissionMapUsersInfo { get; set; }
    }
}
