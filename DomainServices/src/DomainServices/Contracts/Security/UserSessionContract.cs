/*
 * Extends the base session with the current mission and role, a synchronization role and the
 * configurations of the roles the user may take. Extension methods answer permission questions
 * against this state. General rights are checked against all AllowedRoles; active rights only
 * against the allowed roles whose Id appears in ActiveRoles. A PermissionRightsEnum value's
 * attribute names an area and a mask; the area selects one integer from each role, and any shared
 * bit grants. When the current mission is open read-only, rights marked as disabled for read-only
 * missions are refused before any role is looked at.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Models;
using Common;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using static Common.Roles.RoleRights;

namespace DomainServices.Contracts.Security
{
    public class UserSessionContract : BaseUserSessionContract
    {
        public Guid? CurrentMissionId { get; set; }
        public Guid? CurrentRoleId { get; set; }
        public SynchronizationRoleEnum? SynchronizationRole { get; set; }
        /// <summary>
        /// Active checks join these configurations to ActiveRoles by Id; an active id with no
        /// matching allowed role contributes nothing.
        /// </summary>
        public IEnumerable<RoleConfigurationContract> AllowedRoles { get; set; }

        public bool IsMissionOpen(Guid missionId)
        {
            // Any returns false on an empty list; OpenedMissions itself must not be null.
            return OpenedMissions.Any(m => m.MissionId == missionId);
        }

        public bool IsMissionReadonly(Guid missionId)
        {
            // First requires the mission to be in OpenedMissions and throws
            // InvalidOperationException otherwise; if the mission is listed twice, the first
            // entry's flag wins.
            return OpenedMissions.First(m => m.MissionId == missionId).IsReadonly;
        }
    }
    public static class UserSessionContractExtensions
    {        
        public static bool HasActiveRole(this UserSessionContract userSessionContract, Guid roleId)
        {
            if (userSessionContract == null)
            {
                throw new ArgumentNullException(nameof(userSessionContract));
            }

            // Looks only at the ids in ActiveRoles, not at AllowedRoles.
            return userSessionContract.ActiveRoles.Any(r => r.RoleId == roleId);
        }

        public static bool IsCurrentlyInMission(this UserSessionContract userSessionContract, Guid missionId)
        {
            if (userSessionContract == null)
            {
                throw new ArgumentNullException(nameof(userSessionContract));
            }

            // Hotline users count as present in every mission, whatever OpenedMissions holds.
            if (userSessionContract.UserType == TypeOfUserEnum.HotlineUser)
            {
                return true;
            }

            return userSessionContract.OpenedMissions.Any(m => m.MissionId == missionId);
        }

        /// <summary>
        /// Resource rights refused while the current mission is read-only; the methods below test
        /// membership with Contains before examining any role.
        /// </summary>
        static EResourceManagementRights[] resourceManagementRightsDisabledForReadonlyMission = new EResourceManagementRights[] { EResourceManagementRights.Write, EResourceManagementRights.Write };

        /// <summary>
        /// Asks HasResourceActiveRight for each ResourceServicesEnum value and stops at the first
        /// true, so one granting service type is enough.
        /// </summary>
        public static bool HasAnyResourceActiveRight(this UserSessionContract userSessionContract, EResourceManagementRights right)
        {
            // This read-only test runs before any per-service call, so here it also applies to
            // administrators, whom HasResourceActiveRight lets through before its own read-only
            // test.
            if (userSessionContract.IsCurrentMissionReadonly() &&
                resourceManagementRightsDisabledForReadonlyMission.Contains(right))
            {
                return false;
            }

            foreach (var resourceServiceType in EnumHelper.GetEnumValues<ResourceServicesEnum>())
            {
                if (userSessionContract.HasResourceActiveRight(right, resourceServiceType))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool HasResourceActiveRight(this UserSessionContract userSessionContract, EResourceManagementRights resourceRight, ResourceServicesEnum resourceServiceType)
        {
            if (userSessionContract == null)
            {
                throw new ArgumentNullException(nameof(userSessionContract));
            }
            // Administrators get every resource right for every service type, ahead of the
            // read-only test.
            if (userSessionContract.UserType == TypeOfUserEnum.Administrator)
            {
                return true;
            }

            if (userSessionContract.IsCurrentMissionReadonly() &&
                resourceManagementRightsDisabledForReadonlyMission.Contains(resourceRight))
            {
                return false;
            }

            // Only allowed roles that are also active are considered; the Where is re-evaluated as
            // the loop runs.
            var roles = userSessionContract.AllowedRoles.Where(r => userSessionContract.ActiveRoles.Any(activeRole => activeRole.RoleId == r.Id));
            foreach (var role in roles)
            {
                // The all-services mask is tried first; a shared bit there grants whatever service
                // type was asked.
                if ((role.ResourceManagementAllRights & (int)resourceRight) != 0)
                {
                    return true;
                }
                if (CheckResourceServiceTypePermission(resourceServiceType, role, (int)resourceRight))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsCurrentMissionReadonly(this UserSessionContract userSessionContract)
        {
            // Read-only is judged only for CurrentMissionId; with no current mission nothing
            // counts as read-only. A current mission must be among OpenedMissions, because
            // IsMissionReadonly uses First.
            if (userSessionContract.CurrentMissionId.HasValue)
            {
                return userSessionContract.IsMissionReadonly(userSessionContract.CurrentMissionId.Value);
            }

            return false;
        }

        public static bool IsObjectManagementManager(this UserSessionContract userSessionContract)
        {
            // Considers every allowed role, active or not.
            return userSessionContract.AllowedRoles.Any(x => x.IsObjectManagementManager);
        }

        #region CheckRight

        /// <summary>
        /// Resolves the permission's area and mask and checks them against all allowed roles;
        /// active state and read-only missions play no part. A null permission grants nothing.
        /// </summary>
        public static bool HasRight(this UserSessionContract userSessionContract, PermissionRightsEnum? permission)
        {
            if (!permission.HasValue)
            {
                return false;
            }

            var permissionAttribute = PermissionHelper.GetPermissionAttributeFromEnum(permission.Value);
            return userSessionContract.HasRight(permissionAttribute.RightType, permissionAttribute.Mask);
        }

        private static bool HasRight(this UserSessionContract userSessionContract, PermissionRightsTypeEnum type, int rightCode)
        {
            if (userSessionContract == null)
            {
                throw new ArgumentNullException(nameof(userSessionContract));
            }

            // Site rights depend only on the user being an administrator, never on a role's
            // SiteRights.
            if (type == PermissionRightsTypeEnum.Site)
            {
                return userSessionContract.UserType == TypeOfUserEnum.Administrator;
            }

            return AnyRoleHasRight(userSessionContract.AllowedRoles, type, rightCode);
        }
        #endregion

        #region CheckActiveRight

        /// <summary>
        /// Same resolution as HasRight, but limited to active roles and refusing rights marked
        /// IsDisabledForReadonlyMission while the current mission is read-only; a null permission
        /// grants nothing.
        /// </summary>
        public static bool HasActiveRight(this UserSessionContract userSessionContract, PermissionRightsEnum? permission)
        {
            if (!permission.HasValue)
            {
                return false;
            }

            var permissionAttribute = PermissionHelper.GetPermissionAttributeFromEnum(permission.Value);
            if (userSessionContract.IsCurrentMissionReadonly() && permissionAttribute.IsDisabledForReadonlyMission)
            {
                return false;
            }
            return userSessionContract.HasActiveRight(permissionAttribute.RightType, permissionAttribute.Mask);
        }

        /// <summary>
        /// If at least one of the roles of the logged user has permission specified by right param, true is returned
        /// </summary>
        public static bool HasActiveRoleWithAnyRights(this UserSessionContract userSessionContract, List<PermissionRightsEnum> rights)
        {
            // The join is done once, before the loop; with no active role the answer is false for
            // any list, including an empty one.
            var activeRoles = userSessionContract.AllowedRoles.Where(role => userSessionContract.ActiveRoles.Any(activeRole => activeRole.RoleId == role.Id)).ToArray();

            if (activeRoles.Length == 0)
            {
                return false;
            }

            foreach (var permission in rights)
            {
                var permissionAttribute = PermissionHelper.GetPermissionAttributeFromEnum(permission);
                // A right disabled for read-only missions is skipped, not decisive, so a later
                // right in the list can still grant.
                if (userSessionContract.IsCurrentMissionReadonly() && permissionAttribute.IsDisabledForReadonlyMission)
                {
                    continue;
                }
                // Site rights are tested against the roles' SiteRights here, not against
                // the user type.
                if (AnyRoleHasRight(activeRoles, permissionAttribute.RightType, permissionAttribute.Mask))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool HasActiveRight(this UserSessionContract userSessionContract, PermissionRightsTypeEnum type, int rightCode)
        {
            if (userSessionContract == null)
            {
                throw new ArgumentNullException(nameof(userSessionContract));
            }

            if (type == PermissionRightsTypeEnum.Site)
            {
                // Administrators pass every site check here too; other users are refused without
                // looking at roles.
                return userSessionContract.UserType == TypeOfUserEnum.Administrator;
            }

            // ToArray evaluates the allowed-to-active join once before the mask test.
            var activeRoles = userSessionContract.AllowedRoles.Where(r => userSessionContract.ActiveRoles.Any(activeRole => activeRole.RoleId == r.Id)).ToArray();
            return AnyRoleHasRight(activeRoles, type, rightCode);
        }

        /// <summary>
        /// True when some role's area mask shares a bit with rightCode. For example, MissionRights
        /// 5 (0b101) with code 4 gives 4 and grants, while code 2 gives 0. An empty role list or a
        /// rightCode of 0 always gives false.
        /// </summary>
        private static bool AnyRoleHasRight(IEnumerable<RoleConfigurationContract> roles, PermissionRightsTypeEnum type, int rightCode)
        {
            foreach (var role in roles)
            {
                if ((GetRoleRights(type, role) & rightCode) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Messages and Overview both read MessageRights; unmapped types yield 0, which
        /// grants nothing.
        /// </summary>
        private static int GetRoleRights(PermissionRightsTypeEnum type, RoleConfigurationContract roleConfigurationContract)
        {
            // The Site case is reached only from HasActiveRoleWithAnyRights, because HasRight and
            // HasActiveRight return earlier for Site.
            switch (type)
            {
                case PermissionRightsTypeEnum.Mission:
                    return roleConfigurationContract.MissionRights;

                case PermissionRightsTypeEnum.Victims:
                    return roleConfigurationContract.VictimsRights;

                case PermissionRightsTypeEnum.StationCockpit:
                    return roleConfigurationContract.StationCockpitRights;

                case PermissionRightsTypeEnum.Cockpit:
                    return roleConfigurationContract.CockpitRights;

                case PermissionRightsTypeEnum.MessagesAllowedRecipients:
                    return roleConfigurationContract.MessageTasksAllowedRecipientsRights;


                case PermissionRightsTypeEnum.TacticalMap:
                    return roleConfigurationContract.TacticalMapRights;

                case PermissionRightsTypeEnum.DocumentArchive:
                    return roleConfigurationContract.DocumentArchiveRights;

                case PermissionRightsTypeEnum.CRM:
                    return roleConfigurationContract.CRMRights;

                case PermissionRightsTypeEnum.Messages:
                    return roleConfigurationContract.MessageRights;

                case PermissionRightsTypeEnum.Organogram:
                    return roleConfigurationContract.OrganogramRights;

                case PermissionRightsTypeEnum.OrganogramTemplate:
                    return roleConfigurationContract.OrganogramTemplateRights;

                case PermissionRightsTypeEnum.OverviewFilter:
                    return roleConfigurationContract.OverviewFilterRights;

                case PermissionRightsTypeEnum.Site:
                    return roleConfigurationContract.SiteRights;

                case PermissionRightsTypeEnum.Overview:
                    return roleConfigurationContract.MessageRights;

                case PermissionRightsTypeEnum.Els:
                    return roleConfigurationContract.MissionElsRights;

                case PermissionRightsTypeEnum.MissionTemplates:
                    return roleConfigurationContract.MissionTemplatesRights;

                case PermissionRightsTypeEnum.Simulation:
                    return roleConfigurationContract.SimulatorRights;

                case PermissionRightsTypeEnum.LandmarkObjectOverview:
                    return roleConfigurationContract.LandmarkObjectOverviewRights;

                case PermissionRightsTypeEnum.LandmarkObjectBasicData:
                    return roleConfigurationContract.LandmarkObjectBasicDataRights;

                case PermissionRightsTypeEnum.LandmarkObjectContacts:
                    return roleConfigurationContract.LandmarkObjectContactsRights;

                case PermissionRightsTypeEnum.LandmarkObjectRescue:
                    return roleConfigurationContract.LandmarkObjectRescueRights;

                case PermissionRightsTypeEnum.LandmarkObjectFireDepartment:
                    return roleConfigurationContract.LandmarkObjectFireDepartmentRights;

                case PermissionRightsTypeEnum.LandmarkObjectPreventiveFp:
                    return roleConfigurationContract.LandmarkObjectPreventiveFpRights;

                case PermissionRightsTypeEnum.LandmarkObjectHazards:
                    return roleConfigurationContract.LandmarkObjectHazardsRights;

                case PermissionRightsTypeEnum.LandmarkObjectDocuments:
                    return roleConfigurationContract.LandmarkObjectDocumentsRights;

                case PermissionRightsTypeEnum.LogisticsRequest:
                    return roleConfigurationContract.LogisticsRequestRights;

                case PermissionRightsTypeEnum.Checklist:
                    return roleConfigurationContract.ChecklistsRights;

                default: return 0;
            }
        }

        private static bool CheckResourceServiceTypePermission(ResourceServicesEnum resourceServiceType, RoleConfigurationContract role, int rightCode)
        {
            // Tests rightCode against the single mask for the given service type; a type without a
            // case falls through to false.
            switch (resourceServiceType)
            {
                case ResourceServicesEnum.Fire:
                    if ((role.ResourceManagementFireRights & rightCode) != 0)
                    {
                        return true;
                    }
                    break;
                case ResourceServicesEnum.Usar:
                    if ((role.ResourceManagementUsarRights & rightCode) != 0)
                    {
                        return true;
                    }
                    break;
                case ResourceServicesEnum.EMS:
                    if ((role.ResourceManagementEmsRights & rightCode) != 0)
                    {
                        return true;
                    }
                    break;
                case ResourceServicesEnum.Police:
                    if ((role.ResourceManagementPoliceRights & rightCode) != 0)
                    {
                        return true;
                    }
                    break;
                case ResourceServicesEnum.Army:
                    if ((role.ResourceManagementArmyRights & rightCode) != 0)
                    {
                        return true;
                    }
                    break;
                case ResourceServicesEnum.Other:
                    if ((role.ResourceManagementOtherRights & rightCode) != 0)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }
        #endregion CheckActiveRight
    }
}
