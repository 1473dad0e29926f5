/*
 * Sorts per-role existence entries into five lists, one for each message bucket: incoming,
 * outgoing, planned, external without a mission, and notes.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.MessageExistence
{
    public class MessageExistenceContract
    {
        public List<MessageExistenceForRoleContract> Incoming { get; set; }
        public List<MessageExistenceForRoleContract> Outgoing { get; set; }
        public List<MessageExistenceForRoleContract> Planned { get; set; }
        public List<MessageExistenceForRoleContract> ExternalWithoutMission { get; set; }
        public List<MessageExistenceForRoleContract> Note { get; set; }
    }
}
