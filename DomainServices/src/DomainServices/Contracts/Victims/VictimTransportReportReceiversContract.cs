/*
 * Lists who receives a victim transport report: default and chosen role receivers, departments,
 * resources and receiver groups; unset lists stay null.
 */
using DomainServices.Contracts.Messages.Receivers;

namespace DomainServices.Contracts.Victims;

public class VictimTransportReportReceiversContract
{
    public IEnumerable<MessageRoleReceiverContract> DefaultReceivers { get; set; }
    public IEnumerable<MessageRoleReceiverContract> RoleReceivers { get; set; }
    public IEnumerable<MessageDepartmentReceiverContract> DepartmentReceivers { get; set; }
    public IEnumerable<MessageResourceReceiverContract> ResourceReceivers { get; set; }
    public IEnumerable<MessageGroupReceiverContract> ReceiverGroups { get; set; }
}
