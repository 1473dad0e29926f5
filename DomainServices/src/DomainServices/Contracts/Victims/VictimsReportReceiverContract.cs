/*
 * Names one receiver of a victims report by role, receiver group, mission resource or department,
 * and checks that the receiver is defined.
 */
using System.ComponentModel.DataAnnotations;
using Common;

namespace DomainServices.Contracts.Victims;

public class VictimsReportReceiverContract : IValidatableObject
{
    public Guid? RoleId { get; set; }
    public Guid? ReceiverGroupId { get; set; }
    public Guid? MissionResourceId { get; set; }
    public Guid? DepartmentId { get; set; }
    /// <summary>
    /// Counts how many of the four ids are non-null. A count of zero yields one error built from a
    /// translation key; any count of one or more passes. For example, RoleId and DepartmentId both
    /// set give 2, so no error is returned.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        var definedReceiverTypes = new List<bool>
        {
            RoleId != null,
            MissionResourceId != null,
            ReceiverGroupId != null,
            DepartmentId != null
        };

        var definedReceiverTypesCount = definedReceiverTypes.Count(p => p);

        if (definedReceiverTypesCount < 1)
        {
            var translation = new ValidationErrorTranslation()
            {
                TranslationKey = "MessageForm_InvalidCCReceiver",
            };
            yield return new ValidationResult(translation.ToString());
        }
    }
}
