using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.MessageExistence
{
    /// <summary>
    /// Contains anything related to message existence, supposed for usage in message notifications and sidebar statuses.
    /// </summary>
    public class MessageExistenceWithStatusContract
    {
        /// <summary>
        /// Each list holds one entry per role and mission, so a role can appear in several lists at
        /// once.
        /// </summary>
        public List<MessageExistenceForRoleContract> IncomingNotViewed { get; set; }

        public List<MessageExistenceForRoleContract> IncomingOpened { get; set; }

        public List<MessageExistenceForRoleContract> IncomingProcessed { get; set; }

        /// <summary>
        /// Entries here come from external messages not attached to any mission.
        /// </summary>
        public List<MessageExistenceForRoleContract> ExternalWithoutMissionNotViewed { get; set; }

        /// <summary>
        /// Currently only role with the recipientId is in this contract.
        /// It may seem weird, but we still need to have the roleId and missionId to send notifications to the correct users
        /// </summary>
        public List<MessageExistenceForRoleContract> NoteNotViewed { get; set; }
    }
}
