/*
 * Job item that wraps a mission synchronization event, keyed by the event's Id and tied to the
 * event's site.
 */
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.HostedServices;
using System;

namespace DomainServices.Dto.Synchronization.RefreshJobs
{
    public class MissionEventSynchronizationRefreshRequestDto : BaseJobItemDto
    {
        public BaseMissionSynchronizationEvent MissionEvent { get; private set; }

        /// <summary>
        /// The event's SiteId must have a value, because reading Value on an empty nullable throws
        /// InvalidOperationException before the constructor body runs.
        /// </summary>
        public MissionEventSynchronizationRefreshRequestDto(BaseMissionSynchronizationEvent missionEvent) : base(missionEvent.SiteId.Value)
        {
            this.MissionEvent = missionEvent;
        }

        public override Guid GetKeyId()
        {
            return this.MissionEvent.Id;
        }
    }
}
