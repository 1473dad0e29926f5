/*
 * Holds three settable, thread-safe dictionaries nested by Guid keys. The first maps an outer Guid
 * to UserSessionData values keyed by an inner Guid. The other two go three levels deep down to
 * UserRolesAndMissionsStatus values.
 */
using MiviZo.Infrastructure.UserSession.Models;
using System;
using System.Collections.Concurrent;

namespace DomainServices.Contracts.Synchronization
{
    public class SessionSynchronizationContract
    {
        public ConcurrentDictionary<
            Guid,
            ConcurrentDictionary<Guid, UserSessionData>
        > SiteSessions
        {
            get;
            set;
        }

        public ConcurrentDictionary<
            Guid,
            ConcurrentDictionary<
                Guid,
                ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>
            >
        > SiteDepartmentUserSessions
        {
            get;
            set;
        }

        /// <summary>
        /// Has exactly the same three-level shape as SiteDepartmentUserSessions, so entries of one
        /// fit the other without conversion.
        /// </summary>
        public ConcurrentDictionary<
            Guid,
            ConcurrentDictionary<
                Guid,
                ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>
            >
        > MobileSiteDepartmentUserSessions
        {
            get;
            set;
        }
    }
}
