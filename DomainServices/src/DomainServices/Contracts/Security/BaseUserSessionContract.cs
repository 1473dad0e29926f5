/*
 * Holds the state shared by user session contracts: user, site, type, last activity, station,
 * resource, client and server names, active roles and opened missions. UserSessionContract extends
 * it, and the permission extensions read UserType, ActiveRoles and OpenedMissions from here.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Models;
using Common.Enums;
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Security
{
    public class BaseUserSessionContract
    {
        public Guid? SiteId { get; set; }

        public Guid UserId { get; set; }
        /// <summary>
        /// The permission checks branch on this: Administrator passes site and resource checks, and
        /// HotlineUser counts as present in every mission.
        /// </summary>
        public TypeOfUserEnum? UserType { get; set; }
        public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }
        public DateTime LastActivityDate { get; set; }
        public Guid? DepartmentStationId { get; set; }
        public Guid? ResourceId { get; set; }
        public string SynchronizationClientName { get; set; }
        /// <summary>
        /// Holds only role ids; the full role configurations come from AllowedRoles in the derived
        /// contract.
        /// </summary>
        public List<UserActiveRoleContract> ActiveRoles { get; set; }
        public IEnumerable<OpenedMission> OpenedMissions { get; set; }
        public bool IsMobileSession { get; set; }
        public ApplicationModuleEnum? LastUsedModule { get; set; }
        public string ConnectedServerName { get; set; }
    }
}
