/*
 * Carries a dispatch note sent from a sender role within a mission to mission resources.
 * Required-field attributes and a receiver check validate it.
 */
using Common;
using Common.Attributes.Validation;

using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Mission.Resources;

public class SendDispatchNoteContract : IValidatableObject {
    [TranslatedRequired]
    public string DispatchNote { get; set; }
    public string? Message { get; set; }

    [TranslatedRequired]
    public Guid? MissionId { get; set; }

    [TranslatedRequired]
    public Guid? SenderRoleId { get; set; }

    [TranslatedRequired]
    public IEnumerable<Guid> ReceiverMissionResourceIds { get; set; } = [];
    /// <summary>
    /// Yields a single translated error when the receiver list is null or has no items, and nothing
    /// otherwise.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext) {
        if(ReceiverMissionResourceIds is null || !ReceiverMissionResourceIds.Any()) {
            ValidationErrorTranslation translation = new() {
                TranslationKey = "MessageForm_AtLeastOneReceiverRequired"
            };
            yield return new ValidationResult(translation.ToString());
        }
    }
}
