/*
 * Gathers what the message entry form offers: the option lists for types, priorities, transport
 * ways, directions, statuses, accuracies and coordinate types, the sender and receiver choices,
 * predefined messages, preselected sender and receiver roles, three boolean flags and the
 * local-drive attachment limit.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Messages.Senders;

namespace DomainServices.Contracts.Messages
{
	public class GetMessageFormContract
	{
		public IEnumerable<MessageTypeContract> MessageTypes { get; set; }
		public IEnumerable<EnumImageContract<MessagePriorityEnum>> MessagePriorities { get; set; }
		public IEnumerable<MessageEnumContract> MessageTransportWays { get; set; }
		public IEnumerable<MessageEnumContract> MessageDirections { get; set; }
		public GetMessageFormSendersContract Senders { get; set; }
		public GetMessageFormReceiversContract Receivers { get; set; }
		public IEnumerable<PredefinedMessageContract> PredefinedMessages { get; set; }
		public IEnumerable<MessageEnumContract> MessageStatuses { get; set; }
		public IEnumerable<MessageEnumContract> MessageAccuracies { get; set; }
		public IEnumerable<MessageEnumContract> CoordinateTypes { get; set; }
		public MessageRoleSenderContract SelectedSenderRole { get; set; }
		public MessageRoleReceiverContract SelectedReceiverRole { get; set; }
		public bool IsQualityManager { get; set; }
		public bool IsRadio { get; set; }
		public bool IsQualityManagerOnline { get; set; }
		public MaximumAttachmentSizeFromLocalDriveContract MaximumAttachmentSizeFromLocalDrive { get; set; }

		/// <summary>
		/// Starts all eight option lists as empty lists, so callers can enumerate them without null
		/// checks. Senders, Receivers, the selected roles and the attachment limit stay null until
		/// assigned.
		/// </summary>
		public GetMessageFormContract()
		{
			MessageTypes = new List<MessageTypeContract>();
			MessagePriorities = new List<EnumImageContract<MessagePriorityEnum>>();
			MessageTransportWays = new List<MessageEnumContract>();
			MessageDirections = new List<MessageEnumContract>();
			PredefinedMessages = new List<PredefinedMessageContract>();
			MessageStatuses = new List<MessageEnumContract>();
			MessageAccuracies = new List<MessageEnumContract>();
			CoordinateTypes = new List<MessageEnumContract>();
		}
	}
}
