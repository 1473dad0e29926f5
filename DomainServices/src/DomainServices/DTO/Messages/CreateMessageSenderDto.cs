/*
 * Describes a message sender to be created, as optional role, mission resource, organogram area,
 * department or mission ids plus free text.
 */
using System;

namespace DomainServices.Dto.Messages
{
    public class CreateMessageSenderDto
    {
        public Guid? RoleId { get; set; }

        public Guid? MissionResourceId { get; set; }

        public Guid? OrganogramAreaId { get; set; }

        public Guid? DepartmentId { get; set; }

        public string? Text { get; set; }

        public Guid? MissionId { get; set; }
    }
}
