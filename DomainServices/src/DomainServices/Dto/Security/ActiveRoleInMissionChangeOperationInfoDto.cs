/*
 * Identifies an active-role change in a mission by user, site and mission ids, which are fixed by
 * the constructor because the setters are private.
 */
using System;

namespace DomainServices.Dto.Security
{
    public class ActiveRoleInMissionChangeOperationInfoDto
    {
        public Guid UserId { get; private set; }
        public Guid SiteId { get; private set; }
        public Guid MissionId { get; private set; }

        public ActiveRoleInMissionChangeOperationInfoDto(Guid userId, Guid siteId, Guid missionId)
        {
            UserId = userId;
            SiteId = siteId;
            MissionId = missionId;
        }
    }
}
