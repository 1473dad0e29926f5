/*
 * Base shape of a CRM task returned to callers: ordering, priority, status, message, alarm and
 * completion times, and receivers.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Crm;

public class GetCrmTaskResult
{
    public Guid CrmTaskId { get; set; }
    /// <summary>
    /// A public field, not a property, preset to -1 until a value is assigned.
    /// </summary>
    public int? EventOrder = -1;
    public bool IsHighPriority { get; set; }
    public int Order { get; set; }
    public EnumImageContract<CrmMessagePriorityEnum> Priority { get; set; }
    public EnumImageContract<MessageProcessingStatusEnum> Status { get; set; }
    public string Message { get; set; }
    public DateTime? AlarmAt { get; set; }
    public DateTime? CompletedAt { get; set; }
    public bool IsShownOnTimeline { get; set; }
    public IEnumerable<GetCrmTaskReceiverResultContract> Receivers { get; set; }
}
