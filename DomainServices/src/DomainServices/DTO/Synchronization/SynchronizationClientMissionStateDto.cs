/*
 * Synchronization state of one mission on a client, together with the queue name it uses. The only
 * constructor needs all three values, though the setters stay public.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Dto.Synchronization
{
    public class SynchronizationClientMissionStateDto
    {
        public Guid MissionId { get; set; }
        public SynchronizationMissionStateEnum State { get; set; }
        public string SynchronizationQueueName { get; set; }

        public SynchronizationClientMissionStateDto(Guid missionId, SynchronizationMissionStateEnum state, string synchronizationQueueName)
        {
            this.MissionId = missionId;
            this.State = state;
            this.SynchronizationQueueName = synchronizationQueueName;
        }
    }
}
