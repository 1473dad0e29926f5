/*
 * Holds one user's login session: identity, site and department, allowed roles, client kind and
 * activity times. The raw access token is not stored. SetAccessToken and the Try methods keep or
 * compare only its MD5Helper hash, so a caller must present the same token to act on the session.
 * The token methods and SetUserShouldBeLoggedOut take a private lock, so each check and its update
 * happen as one step. Equality and hashing use UserId alone, while CompareByValues and CreateCopy
 * work on the full content.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Collections.Immutable;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using MiviZo.Infrastructure.UserSession.Interfaces;

namespace MiviZo.Infrastructure.UserSession.Models
{
    public class UserSessionData
    {
        /// <summary>
        /// Per-instance lock object. A copy made by CreateCopy gets its own, so a copy and its
        /// source never block each other.
        /// </summary>
        private readonly object syncRoot = new();

        public Guid UserId { get; set; }

        /// <summary>
        /// MD5Helper.CreateMD5 hash of the current access token, matched against the hash of each
        /// presented token.
        /// </summary>
        public string AccessTokenHash { get; set; }
        public DateTime LastActivityDate { get; set; }

        public DateTime StartDate { get; set; }

        public Guid? SiteId { get; set; }

        public Guid? DepartmentStationId { get; set; }

        public Guid? ResourceId { get; set; }

        public TypeOfUserEnum? UserType { get; set; }

        public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }

        public IEnumerable<Guid> AllowedRoleIds { get; set; }

        public string SynchronizationClientName { get; set; }

        /// <summary>
        /// Set by SetUserShouldBeLoggedOut and cleared by a successful TryRefreshLastActivityDate,
        /// both under the lock. CreateCopy keeps its value.
        /// </summary>
        public bool ShouldBeLoggedOut { get; private set; }

        public bool IsMobileSession { get; set; }

        /// <summary>
        /// True for any non-empty client name. Null and empty both mean an ordinary session.
        /// </summary>
        public bool IsSynchronizationClientSession => !string.IsNullOrEmpty(SynchronizationClientName);

        public ApplicationModuleEnum? LastUsedModule { get; set; }

        public string ConnectedServerName { get; set; }

        public UserSessionData()
        {
        }

        /// <summary>
        /// Compares identity, token hash, site, department, client name, user type, subtype, mobile
        /// flag and role set. Activity dates, resource, logout flag, last module and server name
        /// are ignored. Roles must match in count and overlap fully, so [A, B] matches [B, A]. A
        /// null AllowedRoleIds on either side throws.
        /// </summary>
        public bool CompareByValues(UserSessionData sessionData)
        {
            return
                sessionData.UserId == UserId &&
                sessionData.AccessTokenHash == AccessTokenHash &&
                sessionData.SiteId == SiteId &&
                sessionData.DepartmentStationId == DepartmentStationId &&
                sessionData.SynchronizationClientName == SynchronizationClientName &&
                sessionData.UserType == UserType &&
                sessionData.AdministratorUserSubtype == AdministratorUserSubtype &&
                sessionData.AllowedRoleIds.Count() == AllowedRoleIds.Count() &&
                sessionData.AllowedRoleIds.Intersect(AllowedRoleIds).Count() == sessionData.AllowedRoleIds.Count() &&
                sessionData.IsMobileSession == IsMobileSession;
        }

        /// <summary>
        /// AllowedRoleIds goes into a new list, so changing the copy's list leaves this session's
        /// roles untouched.
        /// </summary>
        public UserSessionData CreateCopy()
        {
            return new UserSessionData()
            {
                StartDate = StartDate,
                UserId = UserId,
                AccessTokenHash = AccessTokenHash,
                LastActivityDate = LastActivityDate,
                SiteId = SiteId,
                ResourceId = ResourceId,
                DepartmentStationId = DepartmentStationId,
                UserType = UserType,
                AdministratorUserSubtype = AdministratorUserSubtype,
                AllowedRoleIds = AllowedRoleIds.Select(a => a).ToList(),
                SynchronizationClientName = SynchronizationClientName,
                ShouldBeLoggedOut = ShouldBeLoggedOut,
                IsMobileSession = IsMobileSession,
                LastUsedModule = LastUsedModule,
                ConnectedServerName = ConnectedServerName
            };
        }

        /// <summary>
        /// Builds a session from the caller's security context, copying its values and hashing the
        /// token. Both arguments must be non-null.
        /// </summary>
        public UserSessionData(
            string accessToken,
            ISecurityContext securityContext,
            bool isMobileSession)
        {
            if (accessToken is null) throw new ArgumentNullException(nameof(accessToken));
            if (securityContext is null) throw new ArgumentNullException(nameof(securityContext));

            //nullable - who knows if someone wants to use it in non sc environment
            SiteId = (securityContext as DomainModel.Security.ISiteContext)?.SiteId;

            UserId = securityContext.UserId;

            //nullable - otherwise problems with SR extension methods
            UserType = securityContext.TypeOfUser;
            AdministratorUserSubtype = securityContext.AdministratorUserSubtype;
            DepartmentStationId = securityContext.DepartmentStationId;
            ResourceId = securityContext.ResourceId;

            StartDate = securityContext.CreateDate;

            LastActivityDate = DateTime.UtcNow;

            // Snapshot of AvailableRoles taken now, so later changes to the context's roles do not
            // reach this session.
            AllowedRoleIds = securityContext.AvailableRoles.ToImmutableList();

            SynchronizationClientName = securityContext.SynchronizationClientName;

            IsMobileSession = isMobileSession;
            SetAccessToken(accessToken);

            ConnectedServerName = securityContext.ConnectedServerName;
        }

        /// <summary>
        /// Succeeds only when the presented token hashes to the stored hash. It then marks activity
        /// now and clears any pending logout flag; otherwise nothing changes. A null token throws
        /// before the lock is taken.
        /// </summary>
        public bool TryRefreshLastActivityDate(string accessToken)
        {
            if (accessToken is null) throw new ArgumentNullException(nameof(accessToken));

            var MD5AccessTokenHash = MD5Helper.CreateMD5(accessToken);

            lock (syncRoot)
            {
                bool result = MD5AccessTokenHash.Equals(AccessTokenHash);
                if (result)
                {
                    LastActivityDate = DateTime.UtcNow;
                    ShouldBeLoggedOut = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Records the module only for the token that matches this session. A mismatched token
        /// leaves LastUsedModule unchanged and returns false.
        /// </summary>
        public bool TryUpdateLastUsedModule(string accessToken, ApplicationModuleEnum value)
        {
            if (accessToken is null) throw new ArgumentNullException(nameof(accessToken));

            var MD5AccessTokenHash = MD5Helper.CreateMD5(accessToken);

            lock (syncRoot)
            {
                bool result = MD5AccessTokenHash.Equals(AccessTokenHash);
                if (result)
                {
                    LastUsedModule = value;
                }
                return result;
            }
        }

        public void SetUserShouldBeLoggedOut()
        {
            lock (syncRoot)
            {
                ShouldBeLoggedOut = true;
            }
        }

        /// <summary>
        /// Replaces the stored hash without checking the previous token. TrySetRefreshedAccessToken
        /// is the checked form.
        /// </summary>
        public void SetAccessToken(string accessToken)
        {
            if (accessToken is null) throw new ArgumentNullException(nameof(accessToken));

            lock (syncRoot)
            {
                AccessTokenHash = MD5Helper.CreateMD5(accessToken);
            }
        }

        /// <summary>
        /// Check-and-swap under the lock. If two refreshes present the same current token at once,
        /// the first replaces the hash. The second then no longer matches, so it returns false and
        /// the first's new token stays. The hash comparison here ignores case.
        /// </summary>
        public bool TrySetRefreshedAccessToken(string currentAccessToken, string newAccessToken)
        {
            if (currentAccessToken is null) throw new ArgumentNullException(nameof(currentAccessToken));
            if (newAccessToken is null) throw new ArgumentNullException(nameof(newAccessToken));

            lock (syncRoot)
            {
                var currentAccessTokenHash = MD5Helper.CreateMD5(currentAccessToken);

                if (!currentAccessTokenHash.Equals(AccessTokenHash, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                AccessTokenHash = MD5Helper.CreateMD5(newAccessToken);
                
                return true;
            }
        }

        /// <summary>
        /// Two sessions of the same user are equal even with different tokens or sites.
        /// CompareByValues compares their content.
        /// </summary>
        public override bool Equals(object obj)
        {
            UserSessionData sessionData = obj as UserSessionData;
            return sessionData != null && this.UserId == sessionData.UserId;
        }

        /// <summary>
        /// Matches Equals, so hash-based collections treat sessions with the same user id as the
        /// same key.
        /// </summary>
        public override int GetHashCode()
        {
            return this.UserId.GetHashCode();
        }
    }
}
