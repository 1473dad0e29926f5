/*
 * Carries the single mission id that a message existence query filters by.
 */
using System;

namespace DomainServices.Contracts.Messages.MessageExistence
{
    public class MessageExistenceFilterContract
    {
        public Guid MissionId { get; set; }
    }
}
