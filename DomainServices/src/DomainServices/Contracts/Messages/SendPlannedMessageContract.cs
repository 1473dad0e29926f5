/*
 * Request to send a planned message for a role and mission; each nullable id is marked
 * TranslatedRequired.
 */
using Common.Attributes.Validation;
using System;

namespace DomainServices.Contracts.Messages
{
    public class SendPlannedMessageContract
    {
        [TranslatedRequired]
        public Guid? RoleId { get; set; }

        [TranslatedRequired]
        public Guid? MissionId { get; set; }

        [TranslatedRequired]
        public Guid? PlannedMessageId { get; set; }
    }
}
