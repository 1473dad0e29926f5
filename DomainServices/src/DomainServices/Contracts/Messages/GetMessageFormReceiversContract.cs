/*
 * Groups the receiver choices for the message form by kind, with one sequence each for roles,
 * external roles, departments, resources, organogram areas, groups, mission statuses, free-text
 * entries and missions. No sequence is initialized here, so each stays null until assigned.
 */
using DomainServices.Contracts.Messages.Receivers;

namespace DomainServices.Contracts.Messages
{
	public class GetMessageFormReceiversContract
	{
		public IEnumerable<MessageRoleReceiverContract> RoleReceivers { get; set; }
		public IEnumerable<MessageRoleReceiverContract> ExternalRoleReceivers { get; set; }
		public IEnumerable<MessageRoleReceiverContract> DorbevexRoleReceivers { get; set; }
		public IEnumerable<MessageDepartmentReceiverContract> DepartmentReceivers { get; set; }
		public IEnumerable<MessageResourceReceiverContract> ResourceReceivers { get; set; }
		public IEnumerable<MessageOrganogramAreaReceiverContract> OrganogramAreaReceivers { get; set; }
		public IEnumerable<MessageGroupReceiverContract> ReceiverGroups { get; set; }
		public IEnumerable<MessageMissionStatusReceiverContract> MissionStatusReceivers { get; set; }
		public IEnumerable<MessageTextReceiverContract> MessageTextReceivers { get; set; }
		public IEnumerable<MessageMissionReceiverContract> MissionReceivers { get; set; }
	}
}
