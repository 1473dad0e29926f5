/*
 * Filter selecting specific messages by id within one mission, for one role.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages
{
    public class SpecificMessagesFilterContract
    {
        public Guid RoleId { get; set; }

        public Guid MissionId { get; set; }

        public IEnumerable<Guid> Ids { get; set; }

    }
}
