/*
 * Holds only the role id of a message sender.
 */
using System;

namespace DomainServices.Dto.Mission.Messages
{
    public class SenderDto
    {
        public Guid RoleId { get; set; }
    }
}
