/*
 * Resolves a Windows identity to an application user and site, and turns that user's Active
 * Directory group SIDs into role and department selections for a user form.
 * GetActiveDirectoryLoginInfo first looks for a user already linked to the domain login. If none
 * is found, it falls back to a site picked by code or, when no code is given, to the single active
 * non-system site. GetOrCreateUserContract then builds the form from that linked user, from a
 * same-site user whose initials equal the domain login, or as a new user. The mapping methods
 * match group SIDs against groups attached to the site's non-deactivated roles and to its
 * department stations.
 */
using Common;

using DomainModel.Entitites;

using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Interfaces.Security.ActiveDirectory;
using DomainServices.Repositories;

using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Security.ActiveDirectory
{
    /// <summary>
    /// The repositories' GetMany results are composed further with SelectMany, Select and EF Core
    /// async operators, so filtering and projection run inside the database query.
    /// </summary>
    internal class ActiveDirectorySubservice(
        IActiveDirectoryLoginParser activeDirectoryLoginParser,
        ISecurityEntitiesRepository<User> userRepository,
        ISecurityEntitiesRepository<Role> roleRepository,
        ISecurityEntitiesRepository<DepartmentStation> departmentStationRepository,
        ISecurityEntitiesRepository<Site> siteRepository
    ) : IActiveDirectorySubservice
    {
        private readonly IActiveDirectoryLoginParser activeDirectoryLoginParser = activeDirectoryLoginParser;

        private readonly ISecurityEntitiesRepository<User> userRepository = userRepository;
        private readonly ISecurityEntitiesRepository<Role> roleRepository = roleRepository;
        private readonly ISecurityEntitiesRepository<DepartmentStation> departmentStationRepository = departmentStationRepository;
        private readonly ISecurityEntitiesRepository<Site> siteRepository = siteRepository;

        /// <summary>
        /// Loads every (role, SID) pair for the site, keeps the pairs whose SID is among
        /// userGroups, and removes duplicate roles, since one role can map to several groups the
        /// user holds. Every result is marked selected. IsMain is true only when the user already
        /// holds that role as main, so with a null userId no role is main. Example: pairs (R1,S1),
        /// (R1,S2), (R2,S3) and user groups S1, S2 give a single entry for R1.
        /// </summary>
        public async Task<List<RoleInputContract>> GetUserRolesToGroupsMappings(Guid? userId, Guid siteId, IList<ActiveDirectoryGroupInfoDto> userGroups)
        {
            List<Tuple<Guid, string>> roleActiveDirectoryGroups = await GetRoleActiveDirectoryGroupsQuery(siteId)
                .Select(x => new Tuple<Guid, string>(x.RoleId, x.ActiveDirectoryGroup.Sid))
                .ToListAsync();
            List<Guid> userMainRolesId = await GetUserMainRolesId(userId);

            return roleActiveDirectoryGroups
                .Where(x => userGroups.Any(g => g.Sid == x.Item2))
                .Select(x => x.Item1)
                .Distinct()
                .Select(x => new RoleInputContract { Id = x, IsSelected = true, IsMain = userMainRolesId.Contains(x) })
                .ToList();
        }
        /// <summary>
        /// Same matching and deduplication as the role mapping, applied to department stations;
        /// unlike roles, department stations are not filtered by any deactivated flag.
        /// </summary>
        public async Task<List<DepartmentInputContract>> GetUserDepartmentsToGroupsMappings(Guid? userId, Guid siteId, IList<ActiveDirectoryGroupInfoDto> userGroups)
        {
            List<Tuple<Guid, string>> departmentStationActiveDirectoryGroups = await GetDepartmentStationActiveDirectoryGroupsQuery(siteId)
                .Select(x => new Tuple<Guid, string>(x.DepartmentStationId, x.ActiveDirectoryGroup.Sid))
                .ToListAsync();
            List<Guid> userMainDepartmentsId = await GetUserMainDepartmentsId(userId);

            return  departmentStationActiveDirectoryGroups
                .Where(x => userGroups.Any(g => g.Sid == x.Item2))
                .Select(x => x.Item1)
                .Distinct()
                .Select(x => new DepartmentInputContract { Id = x, IsSelected = true, IsMain = userMainDepartmentsId.Contains(x) })
                .ToList();
        }

        /// <summary>
        /// Sources are tried in order: the user already linked to the login, then a same-site user
        /// whose Initials equal the domain login, then a new unsaved contract. Every path sets
        /// IsActiveDirectorySource.
        /// </summary>
        public async Task<UserFormInputContract> GetOrCreateUserContract(
            ActiveDirectoryLoginInfoDto activeDirectoryLoginInfoDto,
            IList<ActiveDirectoryGroupInfoDto> activeDirectoryGroups,
            ActiveDirectoryUserCacheInfoDto activeDirectoryUserCacheInfoDto
        )
        {
            if (activeDirectoryLoginInfoDto.UserId.HasValue)
            {
                User existingUser = await userRepository.GetSingleByIdAsync(activeDirectoryLoginInfoDto.UserId.Value);
                UserFormInputContract existingUserContract = new();
                existingUserContract.FillFromEntity(existingUser);
                existingUserContract.IsActiveDirectorySource = true;
                return existingUserContract;
            }

            // Synchronous query; when several users on the site share these initials, only the
            // first one returned is used.
            User? user = userRepository
                .GetMany(x => x.SiteId == activeDirectoryLoginInfoDto.SiteId && x.Initials == activeDirectoryLoginInfoDto.DomainLogin)
                .FirstOrDefault();
            if (user != null)
            {
                UserFormInputContract initialsUserContract = new();
                initialsUserContract.FillFromEntity(user);
                // Only this branch puts the domain login into ActiveDirectoryLogin on an existing
                // user's form.
                initialsUserContract.ActiveDirectoryLogin = activeDirectoryLoginInfoDto.DomainLogin;
                initialsUserContract.IsActiveDirectorySource = true;
                return initialsUserContract;
            }

            // For a new user, Initials default to the domain login and Name comes from the cached
            // directory display name. LoginBypassActiveDirectory is set only here.
            return new()
            {
                Name = activeDirectoryUserCacheInfoDto.DisplayName,
                Initials = activeDirectoryLoginInfoDto.DomainLogin,
                ActiveDirectoryLogin = activeDirectoryLoginInfoDto.DomainLogin,
                LoginBypassActiveDirectory = true,
                IsActiveDirectorySource = true,
            };
        }

        /// <summary>
        /// Returns an empty dto, not null, when the identity can't be parsed or neither a linked
        /// user nor a site is found. Callers therefore have to inspect UserId and SiteId to tell
        /// the outcomes apart.
        /// </summary>
        public async Task<ActiveDirectoryLoginInfoDto> GetActiveDirectoryLoginInfo(string windowsIdentityName, string siteCode)
        {
            ActiveDirectoryUserCredentialsInfoDto parsedCredentials = activeDirectoryLoginParser.ParseUserCredentials(windowsIdentityName);
            if (!parsedCredentials.IsValid())
            {
                return new();
            }

            // A user linked by Active Directory login takes precedence over siteCode. The result
            // carries that user's own site even if siteCode names a different one.
            ActiveDirectoryLoginInfoDto? userLoginDto = await GetUserByActiveDirectoryLogin(parsedCredentials.UserName);
            if (userLoginDto != null)
            {
                return new()
                {
                    UserId = userLoginDto.UserId,
                    Login = userLoginDto.Login,
                    SiteId = userLoginDto.SiteId,
                    SiteCode = userLoginDto.SiteCode,
                    DomainLogin = parsedCredentials.UserName,
                    DomainName = parsedCredentials.DomainName,
                };
            }

            // With no linked user, only the site and domain fields are filled. UserId stays unset,
            // which sends GetOrCreateUserContract past its linked-user branch.
            ActiveDirectoryLoginInfoDto? siteLoginInfo = await GetSiteActiveDirectoryLoginInfo(siteCode);
            if (siteLoginInfo != null)
            {
                return new()
                {
                    SiteId = siteLoginInfo.SiteId,
                    SiteCode = siteLoginInfo.SiteCode,
                    DomainLogin = parsedCredentials.UserName,
                    DomainName = parsedCredentials.DomainName,
                };
            }

            return new();
        }
        /// <summary>
        /// Builds diagnostic data: whether the site has any role or department group mapping at
        /// all, and which of the user's groups match a role mapping. The three queries are awaited
        /// one after another.
        /// </summary>
        public async Task<ActiveDirectoryMappingsLogInfoDto> GetActiveDirectoryMappingsLogInfoDto(Guid siteId, IList<ActiveDirectoryGroupInfoDto> userGroups)
        {
            return new ActiveDirectoryMappingsLogInfoDto()
            {
                IsAnyRoleMapped = await GetRoleActiveDirectoryGroupsQuery(siteId).Select(x => x.ActiveDirectoryGroup.Sid).AnyAsync(),
                IsAnyDepartmentStationMapped = await GetDepartmentStationActiveDirectoryGroupsQuery(siteId).Select(x => x.ActiveDirectoryGroup.Sid).AnyAsync(),
                MappedUserGroups = await FilterOnlyMappedUserGroups(siteId, userGroups),
            };
        }

        private async Task<IList<ActiveDirectoryGroupInfoDto>> FilterOnlyMappedUserGroups(
            Guid siteId, IList<ActiveDirectoryGroupInfoDto> userGroups)
        {
            // Returns early so that an empty group list costs no database query.
            if (userGroups.IsNullOrEmpty())
            {
                return [];
            }

            List<string> roleGroupMappings = await GetRoleActiveDirectoryGroupsQuery(siteId)
                .Select(x => x.ActiveDirectoryGroup.Sid).ToListAsync();

            // Only role mappings count here; groups mapped solely to department stations are
            // dropped.
            return userGroups.Where(x => roleGroupMappings.Contains(x.Sid)).ToList();
        }
        /// <summary>
        /// A null userId, for example for a user not yet created, gives an empty list without
        /// querying.
        /// </summary>
        private async Task<List<Guid>> GetUserMainRolesId(Guid? userId)
        {
            bool isMain = true;
            if (userId.HasValue)
            {
                return await userRepository
                    .GetMany(x => x.Id == userId.Value)
                    .SelectMany(x => x.UserRoles)
                    .Where(r => r.IsMain == isMain)
                    .Select(r => r.RoleId!.Value)
                    .ToListAsync();
            }
            return [];
        }
        private async Task<List<Guid>> GetUserMainDepartmentsId(Guid? userId)
        {
            bool isMain = true;
            if (userId.HasValue)
            {
                return await userRepository
                    .GetMany(x => x.Id == userId.Value)
                    .SelectMany(x => x.UserDepartmentStations)
                    .Where(r => r.IsMain == isMain)
                    .Select(r => r.DepartmentStationId)
                    .ToListAsync();
            }
            return [];
        }

        /// <summary>
        /// With a site code, returns the matching site, or null when no site has that code.
        /// </summary>
        private async Task<ActiveDirectoryLoginInfoDto?> GetSiteActiveDirectoryLoginInfo(string? siteCode)
        {
            if (!string.IsNullOrEmpty(siteCode))
            {
                return await siteRepository.GetMany(x => x.Code == siteCode).Select(x => new ActiveDirectoryLoginInfoDto
                {
                    SiteId = x.Id,
                    SiteCode = x.Code,
                }).FirstOrDefaultAsync();
            }

            bool notSystem = false;
            bool active = true;
            // With no code, falls back to an active non-system site only when it is the only one.
            // Take(2) is enough to tell one site from several, so zero or two or more sites give
            // null.
            List<ActiveDirectoryLoginInfoDto> nonSystemSites = await siteRepository
                .GetMany(x => x.IsSystem == notSystem && x.IsActive == active)
                .Select(x => new ActiveDirectoryLoginInfoDto
                {
                    SiteId = x.Id,
                    SiteCode = x.Code
                }).Take(2).ToListAsync();

            if (nonSystemSites.Count == 1)
            {
                return nonSystemSites.First();
            }

            return null;
        }
        /// <summary>
        /// Projects the linked user's Initials as Login and reads the site code through the Site
        /// navigation within the same query.
        /// </summary>
        private async Task<ActiveDirectoryLoginInfoDto?> GetUserByActiveDirectoryLogin(string? activeDirectoryLogin)
        {
            return await userRepository.GetMany(u => u.ActiveDirectoryLogin == activeDirectoryLogin).Select(x => new ActiveDirectoryLoginInfoDto
            {
                UserId = x.Id,
                Login = x.Initials,
                SiteId = x.SiteId,
                SiteCode = x.Site.Code,
            }).FirstOrDefaultAsync();        }

        /// <summary>
        /// Returns an unexecuted query so callers can project it and finish it with ToListAsync or
        /// AnyAsync. Roles marked Deactivated are excluded, so their group mappings never grant
        /// roles.
        /// </summary>
        private IQueryable<RoleActiveDirectoryGroup> GetRoleActiveDirectoryGroupsQuery(Guid siteId) 
        {
            return roleRepository.GetMany(x => x.SiteId == siteId && !x.Deactivated).SelectMany(x => x.RoleActiveDirectoryGroups);
        }
        private IQueryable<DepartmentStationActiveDirectoryGroup> GetDepartmentStationActiveDirectoryGroupsQuery(Guid siteId)
        {
            return departmentStationRepository.GetMany(x => x.SiteId == siteId).SelectMany(x => x.DepartmentStationActiveDirectoryGroups);
        }
    }
}
