/*
 * States whether a role in a mission, optionally under a department station, has a message.
 */
using System;

namespace DomainServices.Contracts.Messages.MessageExistence
{
    public class MessageExistenceForRoleContract
    {
        public Guid MissionId { get; set; }

        public Guid? DepartmentStationId { get; set; }

        public Guid RoleId { get; set; }

        public bool HasMessage { get; set; }
    }
}
