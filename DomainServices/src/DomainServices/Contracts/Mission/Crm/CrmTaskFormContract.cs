/*
 * Option lists for building the CRM task form: priorities and statuses as enum images, the role,
 * department and group receivers that AddCrmTaskReceiverContract addresses, and the timeline
 * events on offer.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Dto.Mission.Crm;

namespace DomainServices.Contracts.Mission.Crm;

public class CrmTaskFormContract
{
    public IEnumerable<EnumImageContract<CrmMessagePriorityEnum>> Priorities { get; set; }
    
    public IEnumerable<EnumImageContract<MessageProcessingStatusEnum>> Statuses { get; set; }
    
    public IEnumerable<MessageRoleReceiverContract> ReceiverRoles { get; set; }

    public IEnumerable<MessageDepartmentReceiverContract> ReceiverDepartments { get; set; }
    
    public IEnumerable<MessageGroupReceiverContract> ReceiverGroups { get; set; }
    
    public IEnumerable<GetCrmTimeLineEventDto> TimelineEvents { get; set; }
}
