/*
 * Mission receiver reporting kind Mission, with an optional department station id attached.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Messages.Receivers
{
    public class MessageMissionReceiverContract : MessageReceiverContract
    {
        public override MessageReceiverKindEnum Type => MessageReceiverKindEnum.Mission;
        public Guid? DepartmentStationId { get; set; }
    }
}
