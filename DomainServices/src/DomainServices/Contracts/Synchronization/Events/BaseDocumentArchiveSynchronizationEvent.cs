/*
 * Synchronization event tied to one document archive and, optionally, a mission; it adds those two
 * ids to the base event.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Synchronization.Events
{
    public class BaseDocumentArchiveSynchronizationEvent : BaseSynchronizationEvent
    {
        public Guid DocumentArchiveId { get; set; }
        public Guid? MissionId { get; set; }

        /// <summary>
        /// Leaves every id empty; the JSON reader in ConsumableMessage.ToEvent fills the properties
        /// after construction.
        /// </summary>
        public BaseDocumentArchiveSynchronizationEvent()
        {
            
        }
        /// <summary>
        /// Used when publishing: the base constructor throws on a null contract and assigns a new
        /// Id and the current UTC publish time.
        /// </summary>
        public BaseDocumentArchiveSynchronizationEvent(SynchronizationEventType eventType,
            SynchronizationEventCategory eventCategory, Guid documentArchiveId, object contract, Guid? key, Guid? missionId, Guid? siteId)
            : base(eventType, eventCategory, contract, key, siteId)
        {
            DocumentArchiveId = documentArchiveId;
            MissionId = missionId;
        }

        /// <summary>
        /// Rebuilds a stored event from its id, JSON contract and original publish date. SiteId and
        /// Key are not set here.
        /// </summary>
        public BaseDocumentArchiveSynchronizationEvent(Guid id, SynchronizationEventType eventType,
            SynchronizationEventCategory eventCategory, Guid documentArchiveId, string contractJson, Guid? missionId,
            DateTime publishDate)
            : base(id, eventType, eventCategory, contractJson, publishDate)
        {
            DocumentArchiveId = documentArchiveId;
            MissionId = missionId;
        }
    }
}
