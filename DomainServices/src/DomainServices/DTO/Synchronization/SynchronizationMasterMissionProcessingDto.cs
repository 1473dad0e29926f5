/*
 * Processing record for a mission on the master side: its initial queue name and optional last
 * synchronized and last generated event ids.
 */
using System;

namespace DomainServices.Dto.Synchronization
{
    public class SynchronizationMasterMissionProcessingDto
    {
        public Guid MissionId { get; set; }
        public string InitialQueueName { get; set; }
        public Guid? LastSynchronizedEventId { get; set; }
        public Guid? LastGeneratedEventId { get; set; }
    }
}
