/*
 * Pairs a site id with its user sessions keyed by Guid. The constructor copies the given entries
 * into a new ConcurrentDictionary, so later changes to the source dictionary do not show here.
 */
using System.Collections.Concurrent;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Services
{
    public class SitedUserSessionDataSnapshot
    {
        public Guid SiteId { get; private set; }
        public ConcurrentDictionary<Guid, UserSessionData> CurrentUserSessionContext { get; private set; }

        public SitedUserSessionDataSnapshot(Guid siteId, IDictionary<Guid, UserSessionData> currentUserSessionContext)
        {
            SiteId = siteId;
            CurrentUserSessionContext = new ConcurrentDictionary<Guid, UserSessionData>(currentUserSessionContext);
        }
    }
}
