/*
 * Role receiver reporting kind Role, with its department, the IsExternal, IsDorbevex and absence
 * email forwarding flags, and a default transport way.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Messages.Receivers
{
    public class MessageRoleReceiverContract : MessageReceiverContract
    {
        public override MessageReceiverKindEnum Type => MessageReceiverKindEnum.Role;

        public Guid? DepartmentId { get; set; }
        public bool IsExternal { get; set; }
        public bool IsDorbevex { get; set; }
        public bool HasEmailForwardingDuringAbsence { get; set; }

        public MessageTransportWayEnum? DefaultTransportWay { get; set; }
    }
}
