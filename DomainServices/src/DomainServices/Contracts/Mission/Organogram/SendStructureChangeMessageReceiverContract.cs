/*
 * Describes one message receiver, addressed by department, mission resource, organogram area or
 * role, each id with a display name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Organogram;

public class SendStructureChangeMessageReceiverContract : IValidatableObject
{
    public Guid? DepartmentId { get; set; }

    public string DepartmentName { get; set; }

    public Guid? MissionResourceId { get; set; }

    public string MissionResourceName { get; set; }

    public Guid? OrganogramAreaId { get; set; }

    public string OrganogramAreaName { get; set; }

    public Guid? RoleId { get; set; }

    public string RoleName { get; set; }

    /// <summary>
    /// True only when all four ids lack a value; the name strings are not taken into account, so a
    /// receiver with names but no ids still counts as empty.
    /// </summary>
    public bool IsEmpty => !DepartmentId.HasValue && !MissionResourceId.HasValue && !OrganogramAreaId.HasValue && !RoleId.HasValue;

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        if (IsEmpty)
        {
            // One translated error is reported when no id is set.
            yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = "MessageForm_InvalidReceiver" }.ToString());
        }
    }
}
