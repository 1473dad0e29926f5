/*
 * Request setting a task's high-priority flag and optional order; the task id and the flag are
 * required.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Mission.Crm;

public class SetCrmTaskOrderContract
{
    [TranslatedRequired]
    public Guid? CrmTaskId { get; set; }

    [TranslatedRequired]
    public bool? IsHighPriority { get; set; }

    public int? Order { get; set; }
    
}
