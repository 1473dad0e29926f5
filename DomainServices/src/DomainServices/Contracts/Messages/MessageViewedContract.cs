/*
 * Request to mark a message as viewed. Through IValidatableObject it requires a role unless the
 * call comes from receiving an email.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Common;

namespace DomainServices.Contracts.Messages
{
    public class MessageViewedContract : IValidatableObject
    {
        public Guid MessageId { get; set; }

        public Guid? RoleId { get; set; }

        public bool IsExecutedAsResultOfReceivingEmail { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // An error is reported only when both tests hold, so a missing RoleId is accepted
            // while IsExecutedAsResultOfReceivingEmail is true.
            if(!RoleId.HasValue && !IsExecutedAsResultOfReceivingEmail)
            {
                var translation = new ValidationErrorTranslation
                {
                    TranslationKey = "Message_RoleCouldNotBeEmpty"
                };
                // The result message is whatever ValidationErrorTranslation.ToString produces for
                // this key.
                yield return new ValidationResult(translation.ToString());
            }
        }
    }
}
