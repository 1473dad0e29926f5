/*
 * Describes one receiver proposed for a structure-change message, by role, department, mission
 * resource or organogram area, each id with a name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Enums.EntityEnums;
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Mission.Organogram;

public class StructureChangeMessageReceiverContract : IValidatableObject
{
    public Guid? RoleId { get; set; }
    
    public string RoleName { get; set; }

    public Guid? DepartmentId { get; set; }

    public string DepartmentName { get; set; }

    public Guid? MissionResourceId { get; set; }

    public string MissionResourceName { get; set; }

    public Guid? OrganogramAreaId { get; set; }

    public string OrganogramAreaName { get; set; }

    /// <summary>
    /// True only when none of the four ids has a value; the names are not checked, so a receiver
    /// holding only names counts as empty.
    /// </summary>
    public bool IsEmpty => !DepartmentId.HasValue && !MissionResourceId.HasValue && !OrganogramAreaId.HasValue && !RoleId.HasValue;

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        if (IsEmpty)
        {
            // A receiver without any id produces one translated error.
            yield return new ValidationResult(new ValidationErrorTranslation { TranslationKey = "MessageForm_InvalidReceiver" }.ToString());
        }
    }
}
