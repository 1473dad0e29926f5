/*
 * Tracks which maps a user has open for viewing and for editing within a site. SessionMapInfo
 * records one map access and stamps it with the local time when it is created. UserMapAccessInfo
 * keeps viewed and edited maps in separate lists, and its lookups and removals match entries by
 * map id alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Security
{
    public class SessionMapInfo
    {
        public Guid MapId { get; private set; }
        public DateTime AccessDate { get; private set; }
        public bool IsMapSupportingGeolocation { get; private set; }
        public string SynchronizationClientName { get; private set; }

        public SessionMapInfo(Guid mapId, bool isMapSupportingGeolocation, string synchronizationClientName = null)
        {
            this.MapId = mapId;
            // Taken once from the local clock at construction. The private setter keeps it from
            // changing afterwards.
            this.AccessDate = DateTime.Now;
            this.IsMapSupportingGeolocation = isMapSupportingGeolocation;
            this.SynchronizationClientName = synchronizationClientName;
        }
    }


    public class UserMapAccessInfo
    {
        public Guid UserId { get; set; }
        public Guid SiteId { get; set; }
        public List<SessionMapInfo> EditedMaps { get; set; }
        public List<SessionMapInfo> ViewedMaps { get; set; }

        /// <summary>
        /// Both lists start empty, so a new instance's lookups and removals have lists to work on.
        /// </summary>
        public UserMapAccessInfo()
        {
            EditedMaps = new List<SessionMapInfo>();
            ViewedMaps = new List<SessionMapInfo>();
        }
        public UserMapAccessInfo(Guid userId, Guid siteId)
            : this()
        {
            this.UserId = userId;
            this.SiteId = siteId;
        }

        /// <summary>
        /// Removes every entry with this map id, so duplicate entries for one map all go at once.
        /// An unknown id changes nothing.
        /// </summary>
        public void RemoveViewedMap(Guid mapId)
        {
            this.ViewedMaps.RemoveAll(x => x.MapId == mapId);
        }

        public void RemoveEditedMap(Guid mapId)
        {
            this.EditedMaps.RemoveAll(x => x.MapId == mapId);
        }

        public bool HasViewedMap(Guid mapId)
        {
            return this.ViewedMaps.Any(x => x.MapId == mapId);
        }

        public bool HasEditedMap(Guid mapId)
        {
            return this.EditedMaps.Any(x => x.MapId == mapId);
        }
    }
}
