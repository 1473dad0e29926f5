/*
 * Describes one message change through identity and grouping keys, optional sender and receiver
 * role, department station and mission ids, the site, the creation date, the action type and a
 * planned flag. Most members are get-only, but the parent id, the group key and the sender and
 * receiver ids also have setters.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainModel.ChangeEvents
{
    public interface IMissionMessageChangeInfoEvent
    {
        MessageChangeTypeEnum? ChangeType { get; }
        MessageCategoryEnum MessageCategoryEnum { get;  }    
        System.Guid MessageId { get; }
        /// <summary>
        /// The parent id is nullable, while the group key is a plain Guid that always has a value.
        /// </summary>
        public System.Guid? ParentMessageId { get; set; }
        public System.Guid MessageGroupKey { get; set; }
        public System.Guid? MessageReceiverRoleId { get; set; }
        public System.Guid? MessageReceiverDepartmentStationId { get; set; }
        public System.Guid? MessageSenderRoleId { get; set; }
        public System.Guid? MessageSenderDepartmentStationId { get; set; }
        public System.Guid? MessageSenderMissionId { get; set; }
        System.Guid? MissionId { get; }
        System.Guid? RelatedMissionId { get; }
        System.DateTime CreateDate { get; }
        System.Guid SiteId { get; }
        ActionTypeEnum ActionType { get; }
        bool IsPlannedMessage { get; }
    }
}
