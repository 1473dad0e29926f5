/*
 * Holds a receiver's optional ids, text, external-role flag and sender department, without the CC
 * and automatic-copy flags of CreateMessageReceiversDto.
 */
using System;

namespace DomainServices.Dto.Messages
{
    public class MessageReceiverTypeMatchingDto
    {
        public Guid? RoleId { get; set; }

        public Guid? MissionResourceId { get; set; }

        public Guid? OrganogramAreaId { get; set; }

        public Guid? ReceiverGroupId { get; set; }

        public Guid? DepartmentId { get; set; }

        public Guid? MissionId { get; set; }

        public string? Text { get; set; }

        public bool IsExternalRole { get; set; }

        public Guid? SenderDepartmentId { get; set; }
    }
}
