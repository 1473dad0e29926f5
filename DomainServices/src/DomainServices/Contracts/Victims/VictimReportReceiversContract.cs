/*
 * Lists who receives a victim report: default and chosen role receivers, departments and receiver
 * groups; unset lists stay null.
 */
using DomainServices.Contracts.Messages.Receivers;

namespace DomainServices.Contracts.Victims;

public class VictimReportReceiversContract
{
    public IEnumerable<MessageRoleReceiverContract> DefaultReceivers { get; set; }
    public IEnumerable<MessageRoleReceiverContract> RoleReceivers { get; set; }
    public IEnumerable<MessageDepartmentReceiverContract> DepartmentReceivers { get; set; }
    public IEnumerable<MessageGroupReceiverContract> ReceiverGroups { get; set; }
}
