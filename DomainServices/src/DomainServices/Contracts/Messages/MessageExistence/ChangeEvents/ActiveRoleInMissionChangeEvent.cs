/*
 * Defines an update change event for a user changing their active role in a mission. It names the
 * mission, that user, and the roles whose incoming messages should be refreshed.
 */
using System;
using System.Collections.Generic;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;

namespace DomainServices.Contracts.Messages.MessageExistence.ChangeEvents
{
    public class ActiveRoleInMissionChangeEvent:ChangeEventBase
    {

        public Guid MissionId { get; set; }

        public Guid IdOfUserWhoChangedActiveRoleInMission { get; set; }

        public List<Guid> IdsOfRolesThatShouldRefreshIncomingMessages { get; set; }

        /// <summary>
        /// Sets ActionType to Update. The role id list is stored by reference, so later changes the
        /// caller makes to it show through.
        /// </summary>
        public ActiveRoleInMissionChangeEvent(Guid missionId, Guid idOfUserdWhoChangedActiveRoleInMission, List<Guid> idsOfRolesThatShouldRefreshIncomingMessages)
        {
            ActionType = ActionTypeEnum.Update;
            MissionId = missionId;
            IdOfUserWhoChangedActiveRoleInMission = idOfUserdWhoChangedActiveRoleInMission;
            IdsOfRolesThatShouldRefreshIncomingMessages = idsOfRolesThatShouldRefreshIncomingMessages;
        }
    }
}
