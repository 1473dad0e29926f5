using System;

namespace DomainServices.Dto.Messages.Process
{
    /// <summary>
    /// Data transfer object for a message sender (sent from client).
    /// </summary>
    public class AddMessageSenderDto
    {
        public Guid? RoleId { get; set; }

        public Guid? MissionResourceId { get; set; }

        public Guid? OrganogramAreaId { get; set; }

        public string? Text { get; set; }
    }
}
