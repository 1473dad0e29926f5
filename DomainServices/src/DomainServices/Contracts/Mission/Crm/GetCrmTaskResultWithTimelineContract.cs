/*
 * Task result carrying its linked timeline event, or null when it has none.
 */
using DomainServices.Dto.Mission.Crm;

namespace DomainServices.Contracts.Mission.Crm;

public class GetCrmTaskResultWithTimelineContract: GetCrmTaskResult
{
    public GetCrmTimeLineEventDto? CrmTimelineEvent { get; set; }
}
