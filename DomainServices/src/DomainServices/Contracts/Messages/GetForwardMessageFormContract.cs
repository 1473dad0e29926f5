/*
 * Supplies the forward-message form: the message id, its current priority and the priority
 * choices, one receiver sequence per kind (roles, external roles, departments, groups), and an
 * optional preselected role.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages.Receivers;

namespace DomainServices.Contracts.Messages
{
	public class GetForwardMessageFormContract
	{
		public Guid MessageId { get; set; }
		public bool IsCrmMessage { get; set; }
		public MessagePriorityEnum? MessagePriority { get; set; }
		public List<EnumImageContract<MessagePriorityEnum>> MessagePriorities { get; set; }
		public IEnumerable<MessageRoleReceiverContract> RoleReceivers { get; set; }
		public IEnumerable<MessageRoleReceiverContract> ExternalRoleReceivers { get; set; }
		public IEnumerable<MessageDepartmentReceiverContract> DepartmentReceivers { get; set; }
		public IEnumerable<MessageGroupReceiverContract> ReceiverGroups { get; set; }
		public ForwardMessagePreselectedRoleReceiverContract PreselectedRoleReceiver { get; set; }
	}
}
