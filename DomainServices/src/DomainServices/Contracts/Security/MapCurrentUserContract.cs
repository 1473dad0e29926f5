/*
 * Tells whether a map has a current user by means of a small class hierarchy. Callers obtain
 * instances through NotExisting or Existing, and HasCurrentUser tells the two kinds apart.
 */
using System;

namespace DomainServices.Contracts.Security;

/// <summary>
/// This contract transfers information about map's current user
/// </summary>
public abstract class MapCurrentUserContract
{
    public Guid MapId
    {
        get;
        protected set;
    }

    public abstract bool HasCurrentUser { get; }

    public static MapCurrentUserContract NotExisting(Guid mapId) => new NotExistingMapCurrentUserContract(mapId);

    public static MapCurrentUserContract Existing(Guid mapId, Guid currentUserId) => new ExistingMapCurrentUserContract(mapId, currentUserId);

    private sealed class NotExistingMapCurrentUserContract : MapCurrentUserContract
    {
        public override bool HasCurrentUser => false;

        /// <summary>
        /// Only MapId is set, since there is no user to record.
        /// </summary>
        public NotExistingMapCurrentUserContract(Guid mapId) => MapId = mapId;
    }
}
