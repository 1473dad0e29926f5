/*
 * Mission resource receiver carrying its mission status, organogram area and default transport
 * way.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Messages.Receivers
{
    public class MessageResourceReceiverContract : MessageReceiverContract
    {
        public override MessageReceiverKindEnum Type => MessageReceiverKindEnum.MissionResource;
        public ResourceMissionStatusEnum? MissionStatus { get; set; }

        public Guid? OrganogramAreaId { get; set; }

        public MessageTransportWayEnum? DefaultTransportWay { get; set; }

        /// <summary>
        /// MemberwiseClone copies field by field. Every field here is a value type or string, so
        /// changing the copy leaves the original unchanged.
        /// </summary>
        public MessageResourceReceiverContract ShallowCopy()
        {
            return (MessageResourceReceiverContract)MemberwiseClone();
        }
    }
}
