/*
 * Holds the request to send a message about a change in the organogram structure. The message
 * text, mission, receivers and sender role are marked required through the translated attribute,
 * and the user message is optional. Validate adds one more rule: the receiver list must contain at
 * least one entry. It reports a translated error key, not plain text.
 */
using Common;
using Common.Attributes.Validation;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class SendStructureChangeMessageContract : IValidatableObject
    {
        [TranslatedRequired]
        public string GeneratedMessage { get; set; }

        [TranslatedRequired]
        public Guid? MissionId { get; set; }

        [TranslatedRequired]
        public IEnumerable<SendStructureChangeMessageReceiverContract> Receivers { get; set; }

        [TranslatedRequired]
        public Guid? SenderRoleId { get; set; }

        public string UserMessage { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // A null list and an empty list both fail here; the receivers' own Validate methods
            // are not called from this method.
            if (Receivers == null || !Receivers.Any())
            {
                yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = "MessageForm_AtLeastOneReceiverRequired" }.ToString());
            }
        }
    }
}
