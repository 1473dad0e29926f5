/*
 * One receiver of a CRM task, addressed by role, department or receiver group id; both the add and
 * edit task contracts use it for their receivers.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using DomainModel.Enums;

namespace DomainServices.Contracts.Mission.Crm;

public class AddCrmTaskReceiverContract: IValidatableObject
{
    public Guid? RoleId { get; set; }
    public Guid? DepartmentId { get; set; }
    public Guid? ReceiverGroupId { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        var definedReceiverTypes = new List<bool>
        {
            this.RoleId.HasValue,
            this.ReceiverGroupId.HasValue,
            this.DepartmentId.HasValue,
        };
        
        // Only a count of zero fails. With RoleId and DepartmentId both set the count is 2 and no
        // error is yielded, so one receiver may name several kinds.
        var definedReceiverTypesCount = definedReceiverTypes.Count(p => p); 
        if (definedReceiverTypesCount < 1)
        {
            var translation = new ValidationErrorTranslation
            {
                TranslationKey = nameof(TranslationSource.MessageForm_InvalidReceiver)
            };

            yield return new ValidationResult(translation.ToString());
        }
    }
}
