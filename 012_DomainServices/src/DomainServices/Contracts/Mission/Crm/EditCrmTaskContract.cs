using System.ComponentModel.DataAnnotations;
using Common.Attributes.Validation;
using Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Crm;

/// <summary>
/// Edit request for a CRM task; receivers are validated as in AddCrmTaskContract.
/// </summary>
public class EditCrmTaskContract
{
    [TranslatedRequired]
    public Guid? CrmTaskId { get; set; }

    [TranslatedRequired]
    public string Message { get; set; }
    
    [TranslatedRequired]
    public CrmMessagePriorityEnum? Priority { get; set; }

    [TranslatedRequired]
    public MessageProcessingStatusEnum? Status { get; set; }
    
    public DateTime? AlarmAt { get; set; }

    public bool IsShownOnTimeline { get; set; }
    
    public Guid? RelatedTimelineEventId { get; set; }

    [TranslatedRequired]
    public IEnumerable<AddCrmTaskReceiverContract> Receivers { get; set; }

    /// <summary>
    /// The class does not implement IValidatableObject, so framework validation may not call this
    /// method.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        if (Receivers == null
            || !Receivers.Any())
        {
            var translation = new ValidationErrorTranslation
            {
                TranslationKey = nameof(TranslationSource.MessageForm_AtLeastOneReceiverRequired)
            };

            yield return new ValidationResult(translation.ToString());
        }
    }
}
