/*
 * Points one or many mission-part entities at a different Mission by assigning their Mission
 * property. The list overload applies the single-entity overload to each item, so a null list
 * throws.
 */
using DomainModel.Common.Entities.Interfaces;
using System.Collections.Generic;
using DomainModel.Entitites;

namespace DomainModel.Helpers
{
    public static class MissionPartEntityHelper
    {
        public static void ChangeMissionReference<T>(IList<T> missionEntities, Mission newMission) where T : IMissionPartEntity
        {
            foreach (var missionEntity in missionEntities)
            {
                ChangeMissionReference(missionEntity, newMission);
            }
        }

        public static void ChangeMissionReference<T>(T missionEntity, Mission newMission) where T : IMissionPartEntity
        {
            missionEntity.Mission = newMission;
        }
    }
}
