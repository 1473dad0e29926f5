/*
 * Change notice for one task within a mission, with an optional processing status.
 */
using Common.Enums.EntityEnums;

namespace DomainModel.ChangeEvents
{
    public class CrmTaskChangedEvent : ChangeEventBase
    {
        public Guid CrmTaskId { get; set; }
        public Guid MissionId { get; set; }
        public MessageProcessingStatusEnum? Status { get; set; }
    }
}
