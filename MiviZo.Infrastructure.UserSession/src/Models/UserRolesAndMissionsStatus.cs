/*
 * Tracks, for one user, the active roles keyed by role id and the set of opened missions, with
 * mobile and synchronization-client details. Reading open mission ids or removing a mission
 * refreshes LastActive. CreateCopy takes a deep snapshot, and CompareByValues checks it against
 * another status by content rather than by reference.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Runtime.CompilerServices;

namespace MiviZo.Infrastructure.UserSession.Models
{
    public class UserRolesAndMissionsStatus
    {
        public Guid UserId { get; }

        public Dictionary<Guid, UserActiveRoleStatus> ActiveRoles { get; set; }

        public HashSet<OpenedMission> OpenMissions { get; set; }

        public bool IsMobileSession { get; set; }

        public string SynchronizationClientName { get; set; } // could be mobile device or sync service

        public DateTime LastActive { get; set; }

        public DateTime StartDate { get; set; }

        /// <summary>
        /// StartDate comes from the clock rather than a parameter, and both collections start
        /// empty.
        /// </summary>
        public UserRolesAndMissionsStatus(Guid userId, bool isMobileSession, DateTime lastActveDate, string synchronizationClientName)
        {
            StartDate = DateTime.UtcNow;
            UserId = userId;
            ActiveRoles = new Dictionary<Guid, UserActiveRoleStatus>();
            OpenMissions = new HashSet<OpenedMission>();
            IsMobileSession = isMobileSession;
            LastActive = lastActveDate;
            SynchronizationClientName = synchronizationClientName;
        }

        /// <summary>
        /// Reading the ids counts as activity even though nothing changes. The Select is lazy, so
        /// OpenMissions is read when the result is enumerated, not at call time.
        /// </summary>
        public IEnumerable<Guid> GetOpenMissionIds()
        {
            LastActive = DateTime.UtcNow;
            return OpenMissions.Select(x => x.MissionId);
        }

        public void RemoveMissionFromOpened(Guid missionId)
        {
            //we dont need it to log exception - if not exist, then we want to have it removed from list
            OpenMissions.RemoveWhere(d => d.MissionId == missionId);
            LastActive = DateTime.UtcNow;
        }

        /// <summary>
        /// Checks user id, then roles, then missions, and returns false at the first difference.
        /// LastActive, StartDate and the session flags are not compared.
        /// </summary>
        public bool CompareByValues(UserRolesAndMissionsStatus userRolesAndMissionsStatus)
        {

            if (UserId != userRolesAndMissionsStatus.UserId)
                return false;


            // Passes when every role key of this instance also exists in the other, which ensures
            // the indexer in the loop below finds each key.
            if (userRolesAndMissionsStatus.ActiveRoles.Keys.Intersect(ActiveRoles.Keys).Count() !=
                ActiveRoles.Keys.Count)
                return false;


            foreach (var item in ActiveRoles)
            {
                if (!userRolesAndMissionsStatus.ActiveRoles[item.Key].CompareByValues(item.Value))
                    return false;
            }

            var comparer = new OpenedMission.ComparerByValue();
            // Counts matches against both sets' sizes, so an extra mission on either side is
            // detected.
            var matchedMissions = OpenMissions.Intersect(userRolesAndMissionsStatus.OpenMissions, comparer).Count();
            if (matchedMissions != userRolesAndMissionsStatus.OpenMissions.Count || matchedMissions != OpenMissions.Count)
                return false;

            return true;
        }

        /// <summary>
        /// Deep copy: each role status and opened mission is copied. The new LastActive and
        /// StartDate are set to the current time rather than copied.
        /// </summary>
        public UserRolesAndMissionsStatus CreateCopy()
        {
            var newDictionary = ActiveRoles.ToDictionary(a => a.Key, a => a.Value.CreateCopy());
            var newOpenMissions = OpenMissions.Select(a=>a.CreateCopy()).ToHashSet();

            return new UserRolesAndMissionsStatus(UserId, IsMobileSession, DateTime.UtcNow, SynchronizationClientName)
            {
                ActiveRoles = newDictionary,
                OpenMissions = newOpenMissions
            };
        }
    }
}
