/*
 * Wraps a message DTO with its category, the receiver name and optional receiver ids for a role,
 * department station, mission resource or organogram area.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using System;

namespace Contracts.Messages
{
    public class AddApiMessageContract
    {
        public MessageDto MessageDto { get; set; }
        public MessageCategoryEnum Category { get; set; }
        public string ReceiverName { get; set; }

        public Guid? ReceiverRoleId { get; set; }
        public Guid? ReceiverDepartmentStationId { get; set; }
        public Guid? ReceiverMissionResourceId { get; set; }
        public Guid? ReceiverOrganogramAreaId { get; set; }
    }
}
