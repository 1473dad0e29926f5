/*
 * Looks up a mission's external id. With no id it returns an empty string. Otherwise it returns
 * the mission's own ExternalId when that is not empty, and failing that the ExternalId of the
 * mission on the first history entry marked IsMainElsMission. When no mission or marked entry is
 * found, the result is null.
 */
using System;
using System.Linq;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices
{
    public static class MissionRepositoryExtension
    {
        public static string GetMissionExternalId(this IRepository<Mission> missionRepository, Guid? missionId)
        {
            if (!missionId.HasValue) return string.Empty;

            var mission = missionRepository.GetFirstOrDefault(o => o.Id == missionId, includePropertyPaths: nameof(Mission.ElsMissionTakeOverHistories));

            if (!string.IsNullOrEmpty(mission?.ExternalId)) return mission.ExternalId;

            return mission?.ElsMissionTakeOverHistories?.FirstOrDefault(o => o.IsMainElsMission)?.Mission?.ExternalId;
        }
    }
}
