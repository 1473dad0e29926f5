/*
 * Groups the sender choices for a message form into five separate collections, one per sender
 * source: roles, resources, organogram areas, mission statuses and free text.
 */
using DomainServices.Contracts.Messages.Senders;

namespace DomainServices.Contracts.Messages;

public class GetMessageFormSendersContract
{
    public IEnumerable<MessageRoleSenderContract> RoleSenders { get; set; }
    public IEnumerable<MessageResourceSenderContract> ResourceSenders { get; set; }
    public IEnumerable<MessageOrganogramAreaSenderContract> OrganogramAreaSenders { get; set; }
    public IEnumerable<MessageMissionStatusSenderContract> MissionStatusSenders { get; set; }
    public IEnumerable<MessageTextSenderContract> MessageTextSenders { get; set; }
}
