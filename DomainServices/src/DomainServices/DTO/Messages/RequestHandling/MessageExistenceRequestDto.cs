/*
 * Job request about an optional mission, stamped with local creation time and optionally carrying
 * a user id.
 */
using DomainModel.ChangeEvents;
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Messages.RequestHandling
{
    public class MessageExistenceRequestDto : BaseJobItemDto
    {
        public Guid? MissionId { get; private set; }

        public DateTime CreateDate { get; private set; }

        public Guid? IdOfUserdWhoChangedActiveRoleInMission { get; private set; }

        public MessageExistenceRequestDto(Guid? missionId, Guid siteId, Guid? idOfUserdWhoChangedActiveRoleInMission = default)
            :base(siteId)
        {
            MissionId = missionId;
            CreateDate = DateTime.Now;
            IdOfUserdWhoChangedActiveRoleInMission = idOfUserdWhoChangedActiveRoleInMission;
        }

        public override Guid GetKeyId()
        {
            // Keys by mission; a null MissionId falls back to Guid.Empty, so all requests without
            // a mission return the same key.
            return MissionId.HasValue ? MissionId.Value : Guid.Empty;
        }
    }
}
