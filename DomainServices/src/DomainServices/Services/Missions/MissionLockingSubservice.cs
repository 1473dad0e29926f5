using System;
using System.Linq;

namespace DomainServices.Services.Missions
{
    public class MissionLockingSubservice : Interfaces.Missions.IMissionLockingSubservice
    {
        private readonly DomainModel.Security.ISecurityContextProvider securityContextProvider;

        public MissionLockingSubservice(DomainModel.Security.ISecurityContextProvider securityContextProvider)
        {
            this.securityContextProvider = securityContextProvider;
        }

        /// <summary>
        /// Marks the mission locked by the current user. EndDate keeps any existing value and falls
        /// back to the modification time, so a mission that already ended keeps its recorded end.
        /// </summary>
        public void SetMissionEntityLocked(DomainModel.Entitites.Mission mission, DateTime? dateModified = null)
        {
            if (mission == null) throw new ArgumentNullException(nameof(mission));
            var finalDateModified = dateModified ?? DateTime.UtcNow;
            mission.DateModified = finalDateModified;
            mission.IsLocked = true;
            // LockDate always uses the current time, even when an explicit dateModified is passed,
            // so the two can differ.
            mission.LockDate = DateTime.UtcNow;
            mission.EndDate = mission.EndDate ?? finalDateModified;
            var userSession = securityContextProvider.Get();
            mission.LockedByUserId = userSession.UserId;
            // States already counted as inactive are kept as they are; any other state is forced
            // to Finished.
            mission.MissionState = global::Common.Enums.EntityEnums.MissionStateEnumHelper.InactiveMissionStates.Contains(mission.MissionState)
                ? mission.MissionState
                : global::Common.Enums.EntityEnums.MissionStateEnum.Finished;
        }
        /// <summary>
        /// Clears all lock data and EndDate. A mission whose state is not one of the active states
        /// is reset to Active, so an unlocked mission always ends in an active-list state or
        /// Active.
        /// </summary>
        public void SetMissionEntityUnlocked(DomainModel.Entitites.Mission mission, DateTime? dateModified = null)
        {
            if (mission == null) throw new ArgumentNullException(nameof(mission));
            var finalDateModified = dateModified ?? DateTime.UtcNow;
            mission.DateModified = finalDateModified;
            mission.IsLocked = false;
            mission.LockDate = null;
            mission.EndDate = null;
            if (mission.LockedByUserId.HasValue)
            {
                mission.LockedByUserId = null;
            }
            mission.MissionState = !global::Common.Enums.EntityEnums.MissionStateEnumHelper.ActiveMissionStates.Contains(mission.MissionState) 
                ? global::Common.Enums.EntityEnums.MissionStateEnum.Active
                : mission.MissionState;
        }
    }
}
