/*
 * Keeps the stored links between Active Directory groups and departments/stations, roles and user
 * types in line with what a form submits, and reads groups and user-type links back. Each update
 * loads the existing link rows with their group, adds a link for each submitted SID not yet
 * linked, deletes links whose SID is no longer submitted, and commits through a transaction scope
 * from the data context provider. GetGroupEntity serves all three updates: it reuses a stored
 * group with the same SID or builds a new unsaved one. Groups are listed from the directory store
 * only while Active Directory authentication is on.
 */
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Exceptions;
using DomainServices.Interfaces.Administration.Sites;
using DomainServices.Interfaces.Security.ActiveDirectory;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.Sites
{
    public class ActiveDirectoryMappingSubservice : IActiveDirectoryMappingSubservice
    {
        private readonly IActiveDirectoryStoreSubservice activeDirectoryStoreSubservice;
        private readonly IActiveDirectoryConfiguration activeDirectoryConfiguration;
        private readonly IRepository<ActiveDirectoryGroup> activeDirectoryGroupRepository;
        private readonly IRepository<RoleActiveDirectoryGroup> roleActiveDirectoryGroupRepository;
        private readonly IRepository<DepartmentStationActiveDirectoryGroup> departmentActiveDirectoryGroupRepository;
        /// <summary>
        /// Supplies the transaction scopes that group each update's inserts and deletes so they
        /// commit together.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IRepository<UserTypeActiveDirectoryGroup> userTypeActiveDirectoryGroupRepository;

        public ActiveDirectoryMappingSubservice(IActiveDirectoryStoreSubservice activeDirectoryStoreSubservice, IActiveDirectoryConfiguration activeDirectoryConfiguration, IRepository<ActiveDirectoryGroup> activeDirectoryGroupRepository, IRepository<RoleActiveDirectoryGroup> roleActiveDirectoryGroupRepository, IRepository<DepartmentStationActiveDirectoryGroup> departmentActiveDirectoryGroupRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, IRepository<UserTypeActiveDirectoryGroup> userTypeActiveDirectoryGroupRepository)
        {
            this.activeDirectoryStoreSubservice = activeDirectoryStoreSubservice;
            this.activeDirectoryConfiguration = activeDirectoryConfiguration;
            this.activeDirectoryGroupRepository = activeDirectoryGroupRepository;
            this.roleActiveDirectoryGroupRepository = roleActiveDirectoryGroupRepository;
            this.departmentActiveDirectoryGroupRepository = departmentActiveDirectoryGroupRepository;
            this.dataContextProvider = dataContextProvider;
            this.userTypeActiveDirectoryGroupRepository = userTypeActiveDirectoryGroupRepository;
        }

        public async Task<IList<ActiveDirectoryGroupInfoDto>> GetGroups()
        {
            // When Active Directory authentication is off, the store is not queried and callers
            // get an empty list, not null.
            if (activeDirectoryConfiguration.CheckIsActiveDirectoryAuthActive())
            {
                return await activeDirectoryStoreSubservice.GetGroups();
            }

            return new List<ActiveDirectoryGroupInfoDto>();
        }

        public async Task UpdateActiveDirectoryDepartmentGroupMappings(DepartmentStationFormInputContract departmentInputContract)
        {
            // Without an Id there is nothing to link groups to, so the method returns before
            // touching the database.
            if (departmentInputContract.Id == null)
            {
                return;
            }

            // The group is included because every comparison below reads ActiveDirectoryGroup.Sid
            // on these rows.
            var activeDirectoryDepartmentGroupsEntities = await departmentActiveDirectoryGroupRepository
                .GetMany(e => e.DepartmentStationId == departmentInputContract.Id.Value)
                .Include(d => d.ActiveDirectoryGroup)
                .ToListAsync();

            var currentGroups = departmentInputContract.ActiveDirectoryGroups;

            // A null list means "leave mappings as they are"; an empty list instead reaches
            // RemoveGroupMappings and deletes every existing link.
            if (currentGroups == null)
            {
                return;
            }

            using (var scope = dataContextProvider.CreateTransactionScope())
            {
                foreach (var group in currentGroups)
                {
                    // Matching is by SID only; with stored links to SIDs A and B and submitted A
                    // and C, C is added here, B is removed below and A is left untouched.
                    if (!activeDirectoryDepartmentGroupsEntities.Any(o => o.ActiveDirectoryGroup.Sid == group.Sid))
                    {
                        // The group may be a stored row or a new unsaved object, so the link
                        // refers to it through the navigation property rather than a key.
                        var groupEntity = await GetGroupEntity(group);

                        var departmentActiveDirectoryGroup = new DepartmentStationActiveDirectoryGroup
                        {
                            DepartmentStationId = departmentInputContract.Id.Value,
                            ActiveDirectoryGroup = groupEntity
                        };

                        await departmentActiveDirectoryGroupRepository.AddAsync(departmentActiveDirectoryGroup);
                    }
                }

                // Removal uses the list loaded before the inserts, so links added in this call are
                // never candidates for deletion.
                await RemoveGroupMappings(activeDirectoryDepartmentGroupsEntities, currentGroups);
                await scope.CommitAsync();
            }
        }

        /// <summary>
        /// Same add-then-remove flow as the department update, applied to role links.
        /// </summary>
        public async Task UpdateActiveDirectoryRoleGroupMappings(RoleFormInputContract roleFormInputContract)
        {
            if (roleFormInputContract.Id == null)
            {
                return;
            }

            var activeDirectoryGroupRoleEntities = await roleActiveDirectoryGroupRepository
                .GetMany(e => e.RoleId == roleFormInputContract.Id.Value)
                .Include(d => d.ActiveDirectoryGroup)
                .ToListAsync();

            var currentGroups = roleFormInputContract.ActiveDirectoryGroups;

            if (currentGroups == null)
            {
                return;
            }

            using (var scope = dataContextProvider.CreateTransactionScope())
            {
                foreach (var group in currentGroups)
                {
                    if (!activeDirectoryGroupRoleEntities.Any(o => o.ActiveDirectoryGroup.Sid == group.Sid))
                    {
                        var groupEntity = await GetGroupEntity(group);

                        var roleGroupEntity = new RoleActiveDirectoryGroup
                        {
                            RoleId = roleFormInputContract.Id.Value,
                            ActiveDirectoryGroup = groupEntity
                        };

                        await roleActiveDirectoryGroupRepository.AddAsync(roleGroupEntity);
                    }
                }

                await RemoveGroupMappings(activeDirectoryGroupRoleEntities, currentGroups);
                await scope.CommitAsync();
            }
        }

        public async Task<List<ActiveDirectoryUserTypeMappingDto>> GetActiveDirectoryUserTypesMappings()
        {
            // Each stored user-type link becomes one DTO pairing its user type and administrator
            // subtype with the group's SID and name.
            return await userTypeActiveDirectoryGroupRepository.GetAll()
                .Select(x => new ActiveDirectoryUserTypeMappingDto
                {
                    UserTypeInfo = new UserTypeInfoDto
                    {
                        UserType = x.UserType,
                        AdministratorUserSubtype = x.AdministratorUserSubtype
                    },
                    ActiveDirectoryGroup = new ActiveDirectoryGroupInfoDto
                    {
                        Sid = x.ActiveDirectoryGroup.Sid,
                        Name = x.ActiveDirectoryGroup.Name
                    }
                })
                .ToListAsync();
        }

        /// <summary>
        /// Unlike the department and role updates, this replaces the whole user-type mapping set:
        /// any stored row not present in the contract is deleted, whatever its user type.
        /// </summary>
        public async Task UpdateActiveDirectoryUserTypesMappings(DomainServices.Contracts.Administration.ActiveDirectorySettings.ActiveDirectoryUserTypesMappingsContract userTypesMappingsContract)
        {
            // Despite its name, dbContext is the transaction scope; the deletes and inserts below
            // are committed together at the end.
            using var dbContext = dataContextProvider.CreateTransactionScope();

            // Flattens to one entry per user type, subtype and group; a user type submitted with
            // groups X and Y yields two entries.
            var currentUserTypesMappings = userTypesMappingsContract.CurrentActiveDirectoryUserTypeMappings
                .SelectMany(x => x.CurrentActiveDirectoryGroups.Select(g => new ActiveDirectoryUserTypeMappingDto
                {
                    UserTypeInfo = x.UserTypeDto,
                    ActiveDirectoryGroup = new ActiveDirectoryGroupInfoDto
                    {
                        Name = g.Name,
                        Sid = g.Sid
                    }
                }))
                .ToList();

            List<UserTypeActiveDirectoryGroup> dbUserTypesMappings = await userTypeActiveDirectoryGroupRepository.GetAll()
                .Include(d => d.ActiveDirectoryGroup)
                .ToListAsync();

            // A stored row survives only if some submitted entry matches all three of user type,
            // subtype and SID, so changing only the subtype of a mapping deletes the old row and
            // adds a new one.
            List<UserTypeActiveDirectoryGroup> userTypesMappingsToDelete = dbUserTypesMappings.Where(x => !currentUserTypesMappings.Any(m =>
                m.UserTypeInfo.UserType == x.UserType &&
                m.UserTypeInfo.AdministratorUserSubtype == x.AdministratorUserSubtype &&
                m.ActiveDirectoryGroup.Sid == x.ActiveDirectoryGroup.Sid)).ToList();

            if (userTypesMappingsToDelete.Any())
            {
                await userTypeActiveDirectoryGroupRepository.DeleteRangeAsync(userTypesMappingsToDelete);
            }

            // Compared against the rows loaded before the deletion, so a triple already stored is
            // not inserted a second time.
            List<ActiveDirectoryUserTypeMappingDto> userTypesMappingsToAdd = currentUserTypesMappings.Where(x => !dbUserTypesMappings.Any(m =>
                m.UserType == x.UserTypeInfo.UserType &&
                m.AdministratorUserSubtype == x.UserTypeInfo.AdministratorUserSubtype &&
                m.ActiveDirectoryGroup.Sid == x.ActiveDirectoryGroup.Sid)).ToList();

            foreach (var itemToAdd in userTypesMappingsToAdd)
            {
                // As in the other updates, an existing group with this SID is reused and otherwise
                // a new one is created with the link.
                var groupEntity = await GetGroupEntity(itemToAdd.ActiveDirectoryGroup);

                var userTypeGroupEntity = new UserTypeActiveDirectoryGroup
                {
                    UserType = itemToAdd.UserTypeInfo.UserType,
                    AdministratorUserSubtype = itemToAdd.UserTypeInfo.AdministratorUserSubtype,
                    ActiveDirectoryGroup = groupEntity
                };

                await userTypeActiveDirectoryGroupRepository.AddAsync(userTypeGroupEntity);
            }

            await dbContext.CommitAsync();
        }

        /// <summary>
        /// Looks up a stored group by SID; if none exists, a new ActiveDirectoryGroup is built from
        /// the DTO's SID and name but not saved here, and a found group keeps its stored name.
        /// </summary>
        private async Task<ActiveDirectoryGroup> GetGroupEntity(ActiveDirectoryGroupInfoDto group)
        {
            var groupEntity = await activeDirectoryGroupRepository.GetFirstOrDefaultAsync(g => g.Sid == group.Sid);

            groupEntity ??= new ActiveDirectoryGroup
            {
                Sid = group.Sid,
                Name = group.Name
            };
            return groupEntity;
        }

        private async Task RemoveGroupMappings(List<RoleActiveDirectoryGroup> activeDirectoryGroupRoleEntities, List<ActiveDirectoryGroupInfoDto> currentGroups)
        {
            // The filter is deferred, so Any and DeleteRangeAsync each enumerate it over the
            // already loaded list.
            var entitiesToRemove = activeDirectoryGroupRoleEntities.Where(e =>
                !currentGroups.Any(d => d.Sid == e.ActiveDirectoryGroup.Sid));

            if (entitiesToRemove.Any())
            {
                await roleActiveDirectoryGroupRepository.DeleteRangeAsync(entitiesToRemove);
            }
        }

        /// <summary>
        /// Department counterpart of the role overload: deletes stored links whose SID is missing
        /// from the submitted groups.
        /// </summary>
        private async Task RemoveGroupMappings(List<DepartmentStationActiveDirectoryGroup> activeDirectoryGroupDepartmentEntities, List<ActiveDirectoryGroupInfoDto> currentGroups)
        {
            var entitiesToRemove = activeDirectoryGroupDepartmentEntities.Where(e =>
                !currentGroups.Any(d => d.Sid == e.ActiveDirectoryGroup.Sid));

            if (entitiesToRemove.Any())
            {
                await departmentActiveDirectoryGroupRepository.DeleteRangeAsync(entitiesToRemove);
            }
        }
    }
}
