/*
 * Job request carrying a mission id and a creation time taken from the local clock through
 * DateTime.Now, not UTC.
 */
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Messages.RequestHandling
{

    public class AvailableMessageReceiversAndSendersRequestDto : BaseJobItemDto
    {
        public Guid MissionId { get; set; }

        public DateTime CreateDate { get; set; }

        public AvailableMessageReceiversAndSendersRequestDto(Guid missionId, Guid siteId)
            : base(siteId)
        {
            MissionId = missionId;
            CreateDate = DateTime.Now;
        }

        /// <summary>
        /// Returns MissionId, so requests for the same mission share a key.
        /// </summary>
        public override Guid GetKeyId()
        {
            return MissionId;
        }
    }
}
