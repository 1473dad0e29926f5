/*
 * Synchronization event tied to one mission; it adds MissionId to the base event and has the same
 * two construction paths.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Synchronization.Events
{
    public class BaseMissionSynchronizationEvent : BaseSynchronizationEvent
    {
        public Guid MissionId { get; set; }

        public BaseMissionSynchronizationEvent()
        {
            
        }
        /// <summary>
        /// New event path: the base rejects a null contract, then assigns a fresh Id and a UTC
        /// publish time.
        /// </summary>
        public BaseMissionSynchronizationEvent(SynchronizationEventType eventType,
            SynchronizationEventCategory eventCategory, Guid missionId, object contract, Guid? key, Guid? siteId)
            : base(eventType, eventCategory, contract, key, siteId)
        {
            MissionId = missionId;
        }

        /// <summary>
        /// Restores a stored event; the contract stays as given JSON, and Key and SiteId remain
        /// null.
        /// </summary>
        public BaseMissionSynchronizationEvent(Guid id, SynchronizationEventType eventType,
            SynchronizationEventCategory eventCategory, Guid missionId, string contractJson,
            DateTime publishDate)
            : base(id, eventType, eventCategory, contractJson, publishDate)
        {
            MissionId = missionId;
        }
    }
}
