/*
 * Query for a mission's CRM tasks, with optional search text.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Mission.Crm;

public class GetCrmTasksContract
{
    [TranslatedRequired]
    public Guid? MissionId { get; set; }
    public string? SearchText { get; set; }
}
