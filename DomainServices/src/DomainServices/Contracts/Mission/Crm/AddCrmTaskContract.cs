/*
 * Request body for creating a CRM task on a mission: message, priority, processing status,
 * optional alarm time, sending role, receivers and an optional timeline link. Required fields
 * carry TranslatedRequired, and Validate adds the one rule across fields.
 */
using System.ComponentModel.DataAnnotations;
using Common.Attributes.Validation;
using Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Crm;

public class AddCrmTaskContract: IValidatableObject
{
    [TranslatedRequired]
    public Guid? MissionId { get; set; }

    [TranslatedRequired]
    public string Message { get; set; }
    
    [TranslatedRequired]
    public CrmMessagePriorityEnum? Priority { get; set; }

    [TranslatedRequired]
    public MessageProcessingStatusEnum? Status { get; set; }
    
    public DateTime? AlarmAt { get; set; }
    
    [TranslatedRequired]
    public Guid? SenderRoleId { get; set; }

    [TranslatedRequired]
    public IEnumerable<AddCrmTaskReceiverContract> Receivers { get; set; }

    public bool IsShownOnTimeline { get; set; }
    
    public Guid? RelatedTimelineEventId { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // Null and empty Receivers both fail here, and the iterator yields at most one result. Its
        // message is the string form of a translation keyed by the at-least-one-receiver key. Each
        // receiver's own check is in AddCrmTaskReceiverContract.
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
