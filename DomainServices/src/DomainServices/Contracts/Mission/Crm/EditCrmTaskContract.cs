/*
 * Request body for editing an existing CRM task, identified by CrmTaskId. It carries the same
 * message, priority, status, alarm, timeline and receiver fields as the add contract, but no
 * mission or sender role.
 */
using System.ComponentModel.DataAnnotations;
using Common.Attributes.Validation;
using Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Crm;

public class EditCrmTaskContract : IValidatableObject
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
    /// The class implements IValidatableObject, so framework validation calls this
    /// method.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // As in the add contract, null and empty Receivers both yield one result keyed to the
        // at-least-one-receiver translation. Checks on each receiver live in
        // AddCrmTaskReceiverContract.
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
