/*
 * A plain data object, not a MediatR notification, that names a user and a map by id, along with
 * the map name and an optional user name.
 */
namespace DomainServices.Notifications.Maps.Access
{
    public class MapEventNotification
    {
        public Guid UserId { get; set; }
        public Guid MapId { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// Chains to the four-argument constructor with a null userName.
        /// </summary>
        public MapEventNotification(Guid userId, Guid mapId, string mapName) : this(userId, mapId, mapName, null)
        {
        }

        public MapEventNotification(Guid userId, Guid mapId, string mapName, string userName)
        {
            UserId = userId;
            MapId = mapId;
            Name = mapName;
            UserName = userName;
        }
    }
}
