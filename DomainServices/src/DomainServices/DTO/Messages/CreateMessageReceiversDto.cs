/*
 * Describes one receiver to be created, as optional ids and text plus flags for CC, automatic copy
 * and external role, with the sender's department alongside.
 */
using System;

namespace DomainServices.Dto.Messages
{
    public class CreateMessageReceiversDto
    {
        public Guid? RoleId { get; set; }

        public Guid? MissionResourceId { get; set; }

        public Guid? OrganogramAreaId { get; set; }

        public Guid? ReceiverGroupId { get; set; }

        public Guid? DepartmentId { get; set; }

        public Guid? MissionId { get; set; }

        public string? Text { get; set; }

        public bool IsCC { get; set; }

        public bool IsAutomaticCopy { get; set; }

        public bool IsExternalRole { get; set; }

        public Guid? SenderDepartmentId { get; set; }
    }
}
