/*
 * Caches the active role configurations of each site in a static dictionary, keyed first by site
 * id and then by role id and shared by every instance. GetRoleConfigurations loads a site's entry
 * from the database on first use and returns an immutable copy of it. RefreshRoleConfigurations
 * can first notify clients to reload their caches, then replaces the site's entry with freshly
 * loaded roles. Both work only when the current security context is a site context. Otherwise
 * reads return an empty dictionary and refreshes reload nothing locally.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainModel.Security;
using DomainServices.Contracts.InternalCommunication;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Notifiers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Security.Roles
{
    using DomainModel.Entitites;
    using Microsoft.EntityFrameworkCore;

    internal class RoleConfigurationManager : IRoleConfigurationManager
    {
        private readonly IRepository<Role> roleRepository;
        private readonly ISecurityContextProvider securityContextProvider;
        private readonly IChangeClientNotifier<CacheReloadEvent> cacheReloadNotifier;

        /// <summary>
        /// Static, so one cache outlives each instance and is shared across requests. Nothing here
        /// removes a site's entry, so a site's roles stay cached until a refresh replaces them.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, RoleConfigurationContract>> cachedRoleConfigurationsBySite
            = new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, RoleConfigurationContract>>();

        public RoleConfigurationManager(
            IRepository<Role> roleRepository,
            ISecurityContextProvider securityContextProvider,
            IChangeClientNotifier<CacheReloadEvent> cacheReloadNotifier)
        {
            this.roleRepository = roleRepository;
            this.securityContextProvider = securityContextProvider;
            this.cacheReloadNotifier = cacheReloadNotifier;
        }

        public async Task<IDictionary<Guid, RoleConfigurationContract>> GetRoleConfigurations()
        {
            var securityContext = this.securityContextProvider.Get();

            // A context that is not a site context has no site id to key the cache, so it gets an
            // empty result without a database query.
            if (securityContext is not ISiteContext siteContext)
            {
                return ImmutableDictionary<Guid, RoleConfigurationContract>.Empty;
            }

            // If two callers miss at the same time, both may query the database. GetOrAdd keeps
            // whichever dictionary is stored first, and both callers return that one.
            if (!cachedRoleConfigurationsBySite.TryGetValue(siteContext.SiteId, out var roleConfigurations))
            {
                var activeRolesConfigurations = await this.GetActiveRolesConfigurations();

                roleConfigurations = cachedRoleConfigurationsBySite.GetOrAdd(siteContext.SiteId, new ConcurrentDictionary<Guid, RoleConfigurationContract>(activeRolesConfigurations));
            }

            // Hands out an immutable copy, so callers cannot change the cached entry, and a later
            // refresh does not alter a snapshot already returned.
            return roleConfigurations.ToImmutableDictionary();
        }

        /// <summary>
        /// Clients are notified before the local reload, and are notified even when the current
        /// context is not a site context and no local entry gets reloaded. Passing false skips the
        /// notification.
        /// </summary>
        public async Task RefreshRoleConfigurations(bool notifyClients = true)
        {
            if (notifyClients)
                await cacheReloadNotifier.Notify(new CacheReloadEvent(nameof(IRoleConfigurationManager)));

            var securityContext = this.securityContextProvider.Get();
            if (securityContext is ISiteContext siteContext)
            {
                var activeRoleConfigurations = await this.GetActiveRolesConfigurations();
                // The assignment replaces the whole entry instead of merging into it, so roles
                // deleted or deactivated since the last load drop out of the cache.
                cachedRoleConfigurationsBySite[siteContext.SiteId] = new ConcurrentDictionary<Guid, RoleConfigurationContract>(activeRoleConfigurations);
            }
        }

        /// <summary>
        /// Keeps roles that have no delete date and are not deactivated. Each is projected into a
        /// contract inside the Entity Framework query and keyed by its id. RoleDepartmentStationIds
        /// is taken from the role's department station links.
        /// </summary>
        private Task<System.Collections.Generic.Dictionary<Guid, RoleConfigurationContract>> GetActiveRolesConfigurations()
        {
            return this.roleRepository.GetMany(role => !role.DeleteDate.HasValue && !role.Deactivated)
                .Select(r => new RoleConfigurationContract
                {
                    Id = r.Id,
                    Name = r.Name,
                    ShortDescription = r.ShortDescription,
                    Functions = r.Functions,

                    MessageRights = r.MessageTasksRights,
                    MissionRights = r.MissionRights,
                    MissionElsRights = r.MissionElsRights,
                    MissionTemplatesRights = r.MissionTemplateRights,
                    SiteRights = r.SiteRights,
                    SimulatorRights = r.SimulatorRights,
                    TacticalMapRights = r.TacticalMapRights,
                    VictimsRights = r.VictimsRights,
                    StationCockpitRights = r.StationCockpitRights,
                    CockpitRights = r.CockpitRights,
                    MessageTasksAllowedRecipientsRights = r.MessageTasksAllowedRecipientsRights,
                    DocumentArchiveRights = r.DocumentArchiveRights,
                    CRMRights = r.CRMRights,
                    OrganogramRights = r.OrganogramRights,
                    OverviewFilterRights = r.OverviewFilterRights,
                    OrganogramTemplateRights = r.OrganogramTemplateRights,

                    ResourceManagementFireRights = r.ResourceManagementFireRights,
                    ResourceManagementUsarRights = r.ResourceManagementUsarRights,
                    ResourceManagementEmsRights = r.ResourceManagementEmsRights,
                    ResourceManagementPoliceRights = r.ResourceManagementPoliceRights,
                    ResourceManagementArmyRights = r.ResourceManagementArmyRights,
                    ResourceManagementOtherRights = r.ResourceManagementOtherRights,
                    ResourceManagementAllRights = r.ResourceManagementAllRights,

                    LandmarkObjectOverviewRights = r.LandmarkObjectOverviewRights,
                    LandmarkObjectBasicDataRights = r.LandmarkObjectBasicDataRights,
                    LandmarkObjectContactsRights = r.LandmarkObjectContactsRights,
                    LandmarkObjectFireDepartmentRights = r.LandmarkObjectFireDepartmentRights,
                    LandmarkObjectPreventiveFpRights = r.LandmarkObjectPreventiveFpRights,
                    LandmarkObjectRescueRights = r.LandmarkObjectRescueRights,
                    LandmarkObjectHazardsRights = r.LandmarkObjectHazardsRights,
                    LandmarkObjectDocumentsRights = r.LandmarkObjectDocumentsRights,
                    OutboxEmail = r.OutboxEmail,
                    SessionExpirationThresholdInSeconds = r.SessionExpirationThresholdInSeconds,

                    RoleDepartmentStationIds = r.RoleDepartmentStations.Select(ds => ds.DepartmentStationId),
                    LogisticsRequestRights = r.LogisticsRights,
                    ChecklistsRights = r.ChecklistsRights
                })
                .ToDictionaryAsync(role => role.Id, role => role);
        }
    }
}
