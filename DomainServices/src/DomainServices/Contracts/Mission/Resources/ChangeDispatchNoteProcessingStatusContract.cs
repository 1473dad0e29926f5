/*
 * Identifies a mission resource within a mission and the message-processing status to set on its
 * dispatch note.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Mission.Resources
{
    public class ChangeDispatchNoteProcessingStatusContract
    {
        public Guid MissionResourceId { get; set; }
        public Guid MissionId { get; set; }
        public MessageProcessingStatusEnum ProcessingStatus { get; set; } 
    }
}
