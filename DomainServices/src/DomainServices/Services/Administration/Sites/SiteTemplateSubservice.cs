/*
 * Copies a template site's roles, users, user settings and user-role links onto a target site. All
 * repository work runs inside one shared data-context scope, which is disposed when the method
 * ends. Roles are copied before users and recorded in a map from template role id to copy. Each
 * user's role links are then rebuilt to point at the copied roles instead of the template's.
 */
using DomainModel;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.Sites
{
    internal class SiteTemplateSubservice : Interfaces.Administration.Sites.ISiteTemplateSubservice
    {
        private readonly IDataContextProvider<SiteEntitiesContext> dataContextProvider;
        private readonly Repositories.ISiteEntitiesRepository<User> userRepository;
        private readonly Repositories.ISiteEntitiesRepository<Role> roleRepository;
        private readonly Repositories.ISiteEntitiesRepository<UserRole> userRoleRepository;
        private readonly Repositories.ISiteEntitiesRepository<UserSetting> userSettingsRepository;

        public SiteTemplateSubservice(
            IDataContextProvider<SiteEntitiesContext> dataContextProvider,
            Repositories.ISiteEntitiesRepository<User> userRepository,
            Repositories.ISiteEntitiesRepository<Role> roleRepository,
            Repositories.ISiteEntitiesRepository<UserRole> userRoleRepository,
            Repositories.ISiteEntitiesRepository<UserSetting> userSettingsRepository)
        {
            this.dataContextProvider = dataContextProvider;
            this.userRepository = userRepository;
            this.roleRepository = roleRepository;
            this.userRoleRepository = userRoleRepository;
            this.userSettingsRepository = userSettingsRepository;
        }

        public async Task CopyFromTemplate(Guid templateSiteId, Guid targetSiteId)
        {
            using var sharedDataContextScope = this.dataContextProvider.CreateSharedDataContextScope();

            // Users are loaded with their UserRoles included, so that user.UserRoles can be read
            // in the loop below.
            var userList = await this.userRepository.GetMany(u => u.SiteId == templateSiteId, [nameof(User.UserRoles)]).ToListAsync();

            // Добавляем Role
            List<Role> templateRoleList = this.roleRepository.GetMany(r => r.SiteId == templateSiteId && r.DeleteDate.HasValue == false).ToList();

            // Maps each template role id to its copy. Roles with a DeleteDate were filtered out
            // above, so they never enter the map.
            Dictionary<Guid, Role> addedRoles = new Dictionary<Guid, Role>();
            foreach (var role in templateRoleList)
            {
                var roleCopy = role.Copy();
                roleCopy.SiteId = targetSiteId;
                this.roleRepository.Add(roleCopy);
                addedRoles.Add(role.Id, roleCopy);
            }

            foreach (var user in userList)
            {
                var userCopy = user.Copy();
                userCopy.SiteId = targetSiteId;
                var newObjectId = this.userRepository.Add(userCopy);

                // Settings are looked up by the template user's id and site. Each one is then
                // re-added under the copied user's id and the target site.
                var userSettingList = await this.userSettingsRepository.GetMany(d => d.UserId == user.Id && d.SiteId == user.SiteId).ToListAsync();
                foreach (var userSetting in userSettingList)
                {
                    await this.userSettingsRepository.AddAsync(new UserSetting() { Key = userSetting.Key, UserId = newObjectId, Value = userSetting.Value, SiteId = userCopy.SiteId });
                }

                foreach (var userRole in user.UserRoles)
                {
                    // A link whose RoleId points at a role missing from the map, such as a deleted
                    // one, is dropped. Example: a user linked to active role A and deleted role B
                    // gets only a link to A's copy. A link with a null RoleId is kept, with a null
                    // Role.
                    if (userRole.RoleId != null && !addedRoles.ContainsKey(userRole.RoleId.Value))
                    {
                        continue;
                    }

                    // The link is given the copied Role object itself, so it refers to the target
                    // site's copy rather than to the template role.
                    this.userRoleRepository.Add(new UserRole()
                    {
                        IsMain = userRole.IsMain,
                        Role = userRole.RoleId == null ? null : addedRoles[userRole.RoleId.Value],
                        UserId = newObjectId,
                        SiteId = targetSiteId
                    });
                }
            }
        }
    }
}
