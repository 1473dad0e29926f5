/*
 * Converts between claims contracts and the claims carried by a token. GetClaimsList writes a
 * contract as a list of claims and joins role ids with commas. GetClaimsContract reads them back,
 * after first reducing duplicate claim types to their first value. Tokens whose audience is
 * cxmobile go through a separate mapping that reads other claim names and fixes the user type and
 * server name. Both directions rely on the same constant claim names, so renaming one stops tokens
 * that were already issued from being read back correctly.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Security;
using DomainModel.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;

namespace DomainServices.Security.Helpers
{
    public static class ClaimsHelper
    {        
        private const string CLAIM_iat = "iat";
        private const string CLAIM_DepartmentStationId = "DepartmentStationId";
        private const string CLAIM_ResourceId = "ResourceId";
        private const string CLAIM_role = "http://schemas.microsoft.com/ws/2008/06/identity/claims/role";
        private const string CLAIM_IsActiveDirectorySynchronizationClient = "IsActiveDirectorySynchronizationClient";
        private const string CLAIM_SynchronizationClientName = "SynchronizationClientName";
        private const string CLAIM_BranemexAgentType = "BranemexAgentType";
        private const string CLAIM_UserName = "UserName";
        /// <summary>
        /// The only claim name here that code outside this class can see.
        /// </summary>
        public const string CLAIM_SiteId = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/system";
        private const string CLAIM_UserId = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name";
        private const string CLAIM_TypeOfUser = "TypeOfUser";
        private const string CLAIM_CurrentRoleId = "CurrentRoleId";
        private const string CLAIM_AdministratorUserSubtype = "AdministratorUserSubtype";

        // a new claim for BraneMex Server instance 
        private const string CLAIM_ConnectedServerName = "ConnectedServerName";

        #region StationContract -> Claims

        public static List<Claim> GetClaimsList(ClaimsWithSiteIdContract claimsContract)
        {
            var claims = new List<Claim>
            {
               new Claim(CLAIM_SiteId, claimsContract.SiteId.ToString()),
            };

            // Empty optional values are written as empty strings instead of being left out, so
            // these claim types are always present. On reading, a current role id that parses to
            // Guid.Empty becomes null again.
            claims.Add(new Claim(CLAIM_CurrentRoleId, claimsContract.CurrentRoleId.HasValue ? claimsContract.CurrentRoleId.Value.ToString() : string.Empty));
            claims.Add(new Claim(CLAIM_UserId, claimsContract.UserId.ToString()));
            claims.Add(new Claim(CLAIM_TypeOfUser, claimsContract.TypeOfUser.ToString()));
            claims.Add(new Claim(CLAIM_AdministratorUserSubtype, claimsContract.AdministratorUserSubtype?.ToString() ?? string.Empty));
            // All roles go into one claim as comma-separated ids. For example, two roles give
            // "id1,id2", while null or no roles give an empty string.
            claims.Add(new Claim(CLAIM_role, RolesToClaim(claimsContract.Roles)));
            claims.Add(new Claim(CLAIM_SynchronizationClientName, claimsContract.SynchronizationClientName ?? string.Empty));
            claims.Add(new Claim(CLAIM_IsActiveDirectorySynchronizationClient, claimsContract.IsActiveDirectorySynchronizationClient.ToString()));
            claims.Add(new Claim(CLAIM_ConnectedServerName, claimsContract.ConnectedServerName ?? string.Empty));

            if (!string.IsNullOrWhiteSpace(claimsContract.UserName))
            {
                claims.Add(new Claim(CLAIM_UserName, claimsContract.UserName));
            }

            // Written only when an agent type is set. The reader parses the enum's name text back
            // with Enum.TryParse, and drops a value it cannot parse.
            if (claimsContract.BranemexAgentType != null)
            {
                claims.Add(
                    new Claim(
                        CLAIM_BranemexAgentType, 
                        claimsContract.BranemexAgentType.HasValue ? claimsContract.BranemexAgentType.Value.ToString() : string.Empty)
                    );
            }

            // Department and resource ids are written only when set, because the reader turns them
            // into ids with new Guid, which throws on text that is not a valid guid.
            if (claimsContract.DepartmentStationId.HasValue)
            {
                claims.Add(new Claim(CLAIM_DepartmentStationId, claimsContract.DepartmentStationId.ToString()));
            }

            if (claimsContract.ResourceId.HasValue)
            {
                claims.Add(new Claim(CLAIM_ResourceId, claimsContract.ResourceId.ToString()));
            }

            // CreateDate only decides whether an issued-at claim exists. The value written is the
            // current UTC time in Unix seconds, not CreateDate itself.
            if (claimsContract.CreateDate.HasValue)
            {
                claims.Add(new Claim(CLAIM_iat, new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds().ToString()));
            }

            return claims;
        }

        #endregion

        #region Claims -> ClaimsContract

        /// <summary>
        /// If a claim type appears more than once, only its first value is kept. For example, a
        /// second role claim is dropped before the roles are parsed.
        /// </summary>
        public static ClaimsContract GetClaimsContract(IEnumerable<Claim> claims)
        {
            var claimsDic = claims.GroupBy(c => c.Type)
                .ToDictionary(c => c.Key, c => c.First().Value);

            return GetClaimsContract(claimsDic);
        }

        public static ClaimsContract GetClaimsContract(IDictionary<string, string> claims)
        {
            if (claims == null)
            {
                throw new ArgumentNullException(nameof(claims));
            }

            // The audience check is an ordinal, case-sensitive comparison with "cxmobile". A match
            // skips every claim name used below.
            if (claims.TryGetValue("aud", out var aud) && aud.Equals("cxmobile"))
            {
                return ParseCxMobileClaims(claims);
            }

            // The user id, user type and role claims are read with the indexer, so a token missing
            // any of them throws KeyNotFoundException. A missing optional claim gives null or an
            // empty string. A present but malformed user type, department, resource, issued-at or
            // AD flag value throws instead.
            var result = new ClaimsContract
            {
                UserId = claims[CLAIM_UserId].ParseToGuid(System.Guid.Empty),
                CurrentRoleId = claims.TryGetValue(CLAIM_CurrentRoleId, out string currentRoleId) && currentRoleId.ParseToGuid(System.Guid.Empty) is var parsedRoleId && parsedRoleId != System.Guid.Empty ? parsedRoleId : default(Guid?),
                UserName = claims.TryGetValue(CLAIM_UserName, out string userName) ? userName : string.Empty,
                TypeOfUser = Convert.ToInt32(claims[CLAIM_TypeOfUser]),
                AdministratorUserSubtype = claims.TryGetValue(CLAIM_AdministratorUserSubtype, out var administratorUserSubtype) && Int32.TryParse(administratorUserSubtype, out var administratorUserSubtypeInt) ? administratorUserSubtypeInt : default(int?),
                Roles = ClaimToRoles(claims[CLAIM_role]),
                DepartmentStationId = claims.TryGetValue(CLAIM_DepartmentStationId, out string departmentId) ? new Guid(departmentId) : default(Guid?),
                ResourceId = claims.TryGetValue(CLAIM_ResourceId, out string resourceId) ? new Guid(resourceId) : default(Guid?),
                CreateDate = claims.TryGetValue(CLAIM_iat, out string issuedAt) ? DateTimeOffset.FromUnixTimeSeconds(long.Parse(issuedAt)).UtcDateTime : default(DateTime?),
                SynchronizationClientName = claims.TryGetValue(CLAIM_SynchronizationClientName, out string synchronizationClientName) ? synchronizationClientName : string.Empty,
                IsActiveDirectorySynchronizationClient = claims.TryGetValue(CLAIM_IsActiveDirectorySynchronizationClient, out string isAdClient) && Boolean.Parse(isAdClient),
                BranemexAgentType = claims.TryGetValue(CLAIM_BranemexAgentType, out var braneMexAgentType) && Enum.TryParse(braneMexAgentType, out BraneMex.Enums.AgentTypeEnum braneMexAgentTypeEnum) ? braneMexAgentTypeEnum : default(BraneMex.Enums.AgentTypeEnum?),
                ConnectedServerName = claims.TryGetValue(CLAIM_ConnectedServerName, out string connectedServerName) ? connectedServerName : string.Empty
            };
            return result;
        }

        /// <summary>
        /// Mobile tokens carry the user id in sub, the single role in role_id (required) and the
        /// initials as the user name. That one role becomes both the role list and the current
        /// role. A department_id claim that is present yields its parsed value, even when that is
        /// Guid.Empty, rather than null.
        /// </summary>
        private static ClaimsContract ParseCxMobileClaims(IDictionary<string, string> claims)
        {
            var roleId = claims["role_id"].ParseToGuid(Guid.Empty);
            var roleIdGuid = roleId != Guid.Empty ? roleId : Guid.Empty;

            var departmentId = claims.TryGetValue("department_id", out var deptIdClaim)
                ? deptIdClaim.ParseToGuid(Guid.Empty) 
                : default(Guid?);

            return new ClaimsContract
            {
                UserId = claims["sub"].ParseToGuid(Guid.Empty),
                UserName = claims.TryGetValue("initials", out var initialsClaim) ? initialsClaim : string.Empty,
                TypeOfUser = (int)TypeOfUserEnum.Mobile,
                Roles = new List<Guid> { roleIdGuid },
                CurrentRoleId = roleIdGuid,
                DepartmentStationId = departmentId,
                IsActiveDirectorySynchronizationClient = false,
                ConnectedServerName = "BraneMex.Mobile"
            };
        }

        /// <summary>
        /// Joins the ids with commas. Aggregate adds nothing for a single role, so one role gives
        /// just its id, and three give "a,b,c".
        /// </summary>
        private static string RolesToClaim(IEnumerable<Guid> userRoles)
        {
            if (userRoles == null)
                return "";

            var roles = userRoles as Guid[] ?? userRoles.ToArray();
            if (roles.Length == 0)
                return "";

            return roles.Select(a => a.ToString()).Aggregate((p, q) => p + "," + q);
        }

        /// <summary>
        /// Each comma-separated piece yields one list entry, empty pieces included, so "a,b" gives
        /// two entries. Null or empty input gives an empty list.
        /// </summary>
        private static List<Guid> ClaimToRoles(string roleClaim)
        {
            if (!string.IsNullOrEmpty(roleClaim))
            {
                // querying the guids with ParseToGuid() so that a wrongly formatted guid doesn't throw
                return roleClaim.Split(",").Select(roleId => roleId.ParseToGuid(System.Guid.Empty)).ToList();
            }

            return new List<Guid>();
        }
        #endregion
    }
}
