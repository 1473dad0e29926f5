/*
 * Describes one CC receiver of a message, given by role, receiver group, department or free text.
 * ToDto copies the four values unchanged into an AddMessageReceiverDto. Validate, from
 * IValidatableObject, requires at least one of them to be set.
 */
using Common;
using DomainServices.Dto.Messages;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace DomainServices.Contracts.Messages
{
    public class AddMessageCCReceiverContract : IValidatableObject
    {
        public Guid? RoleId { get; set; }
        public Guid? ReceiverGroupId { get; set; }
        public Guid? DepartmentId { get; set; }
        public string Text { get; set; }

        public AddMessageReceiverDto ToDto()
        {
            return new AddMessageReceiverDto
            {
                RoleId = RoleId,
                ReceiverGroupId = ReceiverGroupId,
                DepartmentId = DepartmentId,
                Text = Text
            };
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Each entry records whether one receiver kind is given. Text counts only if it holds
            // a non-whitespace character.
            var definedReceiverTypes = new List<bool>
            {
                RoleId != null,
                ReceiverGroupId != null,
                DepartmentId != null,
                !string.IsNullOrWhiteSpace(Text)
            };

            var definedReceiverTypesCount = definedReceiverTypes.Count(p => p == true);

            // Only a count of zero fails. For example, RoleId and Text both set gives a count of 2
            // and passes, so several kinds may be combined.
            if (definedReceiverTypesCount < 1)
            {
                // The error carries the translation key in the string form of
                // ValidationErrorTranslation, not a literal message.
                var translation = new ValidationErrorTranslation() { TranslationKey = "MessageForm_InvalidCCReceiver" };
                yield return new ValidationResult(translation.ToString());
            }
        }
    }
}
