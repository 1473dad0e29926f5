/*
 * Describes one session action for a user on a site, named by Type and optionally tied to a
 * mission. Next to Type it holds one slot for each kind of change request: active roles,
 * readiness, return date, presence, substitution and mission opening. It can also carry whole
 * session state. User sessions are keyed by two Guids, and desktop and mobile role-and-mission
 * status are keyed by three Guids. These are the shapes
 * IOpenRolesAndMissionsManager.GetUsersInDepartmentFromSession accepts.
 */
using System;
using System.Collections.Concurrent;
using Common.Enums.EntityEnums;
using MiviZo.Infrastructure.UserSession.Models;
using Common;

namespace MiviZo.Infrastructure.UserSession.Contracts
{
    public class MissionAktionEventContract
    {
        public ActionTypeEnum Type { get; set; }

        public Guid UserId { get; set; }

        public Guid SiteId { get; set; }

        public Guid? MissionId { get; set; }

        public SetActiveRolesContract SetActiveRolesContract { get; set; }

        public ChangeRoleReadinessContract ChangeRoleReadinessContract{ get; set; }

        public ChangeRoleExpectedReturnDateContract ChangeRoleExpectedReturnDateContract { get; set; }

        public ChangeRoleIsPresentContract ChangeRoleIsPresentContract { get; set; }

        public ChangeRoleSubstitutionContract ChangeRoleSubstitutionContract { get; set; }

        public OpenMissionContract OpenMissionContract { get; set; }

        public ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>> UserSessionDictinary { get; set; }

        public ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> UserRolesAndMissionsDictionary { get; set; }

        public ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> MobileUserRolesAndMissionsDictionary { get; set; }

        public bool IsForStarting { get; set; }

        public string Destination { get; set; }

        public string SynchronizationClientName { get; set; }

    }
}
