/*
 * Job request carrying a mission message change event for an optional mission, with a key of its
 * own.
 */
using DomainModel.ChangeEvents;
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Messages.RequestHandling
{

    public class MessageChangeNotifierRequestDto : BaseJobItemDto
    {
        public Guid? MissionId { get; private set; }

        public MissionMessageChangeEvent ChangeEvent { get; private set; }

        public Guid KeyId { get; private set; }

        public MessageChangeNotifierRequestDto(Guid? missionId, Guid siteId, MissionMessageChangeEvent changeEvent)
            :base(siteId)
        {
            // A fresh Guid per instance means no two change requests share a key, even for the
            // same mission and event.
            KeyId = Guid.NewGuid();
            MissionId = missionId;
            ChangeEvent = changeEvent;
        }
        
        public override Guid GetKeyId()
        {
            return KeyId;
        }
    }
}
