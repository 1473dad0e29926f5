/*
 * Task result extended with an optional timeline event id and department id.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class GetCrmTaskResultContract: GetCrmTaskResult
{
    public Guid? CrmTimelineEventId { get; set; }
    public Guid? DepartmentId { get; set; }
}
