/*
 * Builds the Administrator user-type info for an Active Directory user by matching the SIDs of the
 * user's directory groups against the groups linked to roles and to department stations.
 * GetUserTypeInfo collects the matched roles first and then the matched departments. Each helper
 * loads the group mappings, reads the user's stored main roles or departments, and marks every
 * match as selected and, where stored so, as main. The result is assignable only when at least one
 * role matches.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Dto.Security.ActiveDirectory;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Common.Enums.EntityEnums;

namespace DomainServices.Services.Security.UserTypeChecker.ActiveDirectory
{
    public class UserChecker : SingleUserTypeChecker
    {
        private readonly IRepository<User> userRepository;
        private readonly IRepository<Role> roleRepository;
        private readonly IRepository<DepartmentStation> departmentStationRepository;
        /// <summary>
        /// A new empty list is built on each access, so callers never share or see entries added to
        /// an earlier result.
        /// </summary>
        public override List<UserTypeInfoDto> ConfigurableUserTypes => new List<UserTypeInfoDto>();
        /// <summary>
        /// Fixes this checker to the Administrator user type; the three repositories are only read,
        /// for the role, department and stored-user lookups.
        /// </summary>
        public UserChecker(IRepository<User> userRepository, IRepository<Role> roleRepository, IRepository<DepartmentStation> departmentStationRepository)
            : base(TypeOfUserEnum.Administrator, null)
        {
            this.userRepository = userRepository;
            this.roleRepository = roleRepository;
            this.departmentStationRepository = departmentStationRepository;
        }
        /// <summary>
        /// Ignores both arguments and accepts every input, so whether the type can be assigned
        /// rests solely on the role match in GetUserTypeInfo.
        /// </summary>
        public override bool IsValid(IList<ActiveDirectoryUserTypeMappingDto> activeDirectoryUserTypeMappingDto, IList<ActiveDirectoryGroupInfoDto> userGroups)
        {
            return true;
        }

        public override async Task<UserTypeInfoDto> GetUserTypeInfo(Guid? userId, IList<ActiveDirectoryUserTypeMappingDto> activeDirectoryUserTypeMappingDto, IList<ActiveDirectoryGroupInfoDto> userGroups)
        {
            var roles = await GetUserRolesToGroupsMappings(userId, userGroups);
            var departments = await GetUserDepartmentsToGroupsMappings(userId, userGroups);
            // Only roles decide assignability: groups that match departments but no role give
            // canBeAssigned false, and an empty userGroups list yields no roles and no
            // departments.
            bool canBeAssigned = roles.Any();
            return await Task.FromResult(new UserTypeInfoDto(TypeOfUserEnum.Administrator, null, canBeAssigned)
            {
                Roles = roles,
                Departments = departments
            });
        }

        private async Task<List<RoleInputContract>> GetUserRolesToGroupsMappings(
            Guid? userId,
            IList<ActiveDirectoryGroupInfoDto> userGroups)
        {
            var query = GetRoleActiveDirectoryGroupsQuery();
            // All group mappings of active roles are pulled into memory, and the SID match below
            // runs there, testing each mapping against every user group.
            var roleGroupMappings = await query
                .Select(x => new
                {
                    x.RoleId,
                    GroupSid = x.ActiveDirectoryGroup.Sid
                })
                .ToListAsync();
            var userMainRolesId = await GetUserMainRolesId(userId);
            var roles = roleGroupMappings
                .Where(x => userGroups.Any(g => g.Sid == x.GroupSid))
                .Select(x => x.RoleId)
                .Distinct()
                .Select(x => new RoleInputContract
                {
                    Id = x,
                    IsSelected = true,
                    IsMain = userMainRolesId.Contains(x)
                })
                .ToList();
            return roles;
        }
        private async Task<List<DepartmentInputContract>> GetUserDepartmentsToGroupsMappings(Guid? userId, IList<ActiveDirectoryGroupInfoDto> userGroups)
        {
            // Same matching as for roles, but stations come from GetAll, so unlike roles no
            // deactivation filter applies to them.
            var query = GetDepartmentStationActiveDirectoryGroupsQuery();
            var departmentStationGroupMappings = await query
                .Select(x => new
                {
                    x.DepartmentStationId,
                    GroupSid = x.ActiveDirectoryGroup.Sid
                })
                .ToListAsync();
            var userMainDepartmentsId = await GetUserMainDepartmentsId(userId);
            var departments = departmentStationGroupMappings
                .Where(x => userGroups.Any(g => g.Sid == x.GroupSid))
                .Select(x => x.DepartmentStationId)
                .Distinct()
                .Select(x => new DepartmentInputContract
                {
                    Id = x,
                    IsSelected = true,
                    IsMain = userMainDepartmentsId.Contains(x)
                })
                .ToList();
            return departments;
        }

        private async Task<List<Guid>> GetUserMainRolesId(Guid? userId)
        {
            // A null userId returns an empty list without querying the database.
            if (userId.HasValue)
            {
                bool isMain = true;
                // Reads the role ids of the user's links flagged main; an id matching no user
                // gives an empty list.
                return await userRepository
                    .GetMany(x => x.Id == userId.Value)
                    .SelectMany(x => x.UserRoles)
                    .Where(r => r.IsMain == isMain)
                    .Select(r => r.RoleId.Value)
                    .ToListAsync();
            }

            return new List<Guid>();
        }

        private async Task<List<Guid>> GetUserMainDepartmentsId(Guid? userId)
        {
            if (userId.HasValue)
            {
                bool isMain = true;
                // Mirrors GetUserMainRolesId, reading the user's department-station links flagged
                // main instead.
                return await userRepository
                    .GetMany(x => x.Id == userId.Value)
                    .SelectMany(x => x.UserDepartmentStations)
                    .Where(r => r.IsMain == isMain)
                    .Select(r => r.DepartmentStationId)
                    .ToListAsync();
            }

            return new List<Guid>();
        }
        private IQueryable<RoleActiveDirectoryGroup> GetRoleActiveDirectoryGroupsQuery()
        {
            // Deactivated roles are excluded here, so their group links never yield a role for the
            // user.
            return roleRepository.GetMany(x => !x.Deactivated).SelectMany(x => x.RoleActiveDirectoryGroups);
        }

        private IQueryable<DepartmentStationActiveDirectoryGroup> GetDepartmentStationActiveDirectoryGroupsQuery()
        {
            return departmentStationRepository.GetAll().SelectMany(x => x.DepartmentStationActiveDirectoryGroups);
        }
    }
}
