/*
 * Declares access to shared session state and to session data contexts. Session data sits in a
 * two-level dictionary keyed by Guids. Role and mission status sits in three-level Guid
 * dictionaries, one set for non-mobile users and one for mobile users. Each dictionary is handed
 * out wrapped in a synchronization session operation. Contexts are available for a given security
 * context, without one, or as a shared context.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.Infrastructure.UserSession.Synchronization.Session;

namespace MiviZo.Infrastructure.UserSession.Interfaces;

public interface IUserSessionProvider
{
    /// <summary>
    /// Returns an operation wrapper rather than the bare dictionary; forceOverwrite defaults to
    /// false here and in every other member of this interface.
    /// </summary>
    SynchronizationSessionOperation<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>>
        GetUserSessionDictionary(bool forceOverwrite = false);

    SynchronizationSessionOperation<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>>
        GetUserOpenRolesAndMissionsDictionary(bool forceOverwrite = false);
    SynchronizationSessionOperation<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>>
        GetMobileUserOpenRolesAndMissionsDictionary(bool forceOverwrite = false);

    Task<IUserSessionDataContext> GetUserSessionDataContext(ISecurityContext securityContext, bool forceOverwrite = false);
    Task<IUserSessionDataContext> GetUserSessionDataContext(bool forceOverwrite = false);
    /// <summary>
    /// Unlike the two GetUserSessionDataContext overloads, this getter is synchronous and takes no
    /// security context.
    /// </summary>
    IUserSessionDataContext GetSharedUserSessionDataContext(bool forceOverwrite = false);
}
