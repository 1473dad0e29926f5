/*
 * One receiver of a returned CRM task: role or department, display text, optional message number
 * and that receiver's processing status.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Crm;

public class GetCrmTaskReceiverResultContract
{
    public Guid? RoleId { get; set; }
    
    public Guid? DepartmentId { get; set; }
    
    public string Text { get; set; }
    
    public string? MessageNumber { get; set; }
    
    public EnumImageContract<MessageProcessingStatusEnum> Status { get; set; }
}
