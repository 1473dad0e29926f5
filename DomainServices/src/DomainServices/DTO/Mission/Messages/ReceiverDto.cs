/*
 * Pairs a message id with one receiving role id.
 */
using System;

namespace DomainServices.Dto.Mission.Messages
{
    public class ReceiverDto
    {
        public Guid MessageId { get; set; }
        public Guid RoleId { get; set; }
    }
}
