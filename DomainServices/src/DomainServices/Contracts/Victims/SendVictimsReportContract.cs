/*
 * Request to send a victims report: generated text, a mission, receivers and a sender role are all
 * required, and the user message is optional.
 */
using System.ComponentModel.DataAnnotations;
using Common.Attributes.Validation;
using Common;

namespace DomainServices.Contracts.Victims;

public class SendVictimsReportContract : IValidatableObject
{
    [TranslatedRequired]
    public string GeneratedMessage { get; set; }

    [TranslatedRequired]
    public Guid? MissionId { get; set; }

    [TranslatedRequired]
    public IEnumerable<VictimsReportReceiverContract> Receivers { get; set; }

    [TranslatedRequired]
    public Guid? SenderRoleId { get; set; }

    public string UserMessage { get; set; }
    
    /// <summary>
    /// Runs through IValidatableObject after the attribute checks and rejects both a null and an
    /// empty receiver sequence with one translated error. Because it is an iterator, nothing runs
    /// until the caller enumerates it, and a non-empty list yields no results.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        if (Receivers == null || !Receivers.Any())
        {
            var translation = new ValidationErrorTranslation
            {
                TranslationKey = "MessageForm_AtLeastOneReceiverRequired"
            };

            yield return new ValidationResult(translation.ToString());
        }
    }
}
