/*
 * Drops cached session, roles or mobile roles data, optionally for one site, or a single user's
 * session entry.
 */
using System;

namespace MiviZo.Infrastructure.UserSession.Interfaces
{
    public interface IUserSessionCacheInvalidator
    {
        void InvalidateSessionCache(Guid? siteId = null);
        void InvalidateSessionEntry(Guid siteId, Guid userId);
        void InvalidateRolesCache(Guid? siteId = null);
        void InvalidateMobileRolesCache(Guid? siteId = null);
        void InvalidateAll();
    }
}
