using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Messages
{
	/// <summary>
	/// Message shape exchanged with Dorbevex, using sender and receiver names plus their Dorbevex
	/// ids. SendToEls defaults to false.
	/// </summary>
	public class DorbevexMessageContract
	{
		public Guid Id { get; set; }
		public string Text { get; set; }
		public string Sender { get; set; }
		public string Receiver { get; set; }
		public MessagePriorityEnum? Priority { get; set; }
		public MessageDirectionEnum? Direction { get; set; }
		public MessageAccuracyEnum Accuracy { get; set; }
		public Guid? ParentMessageId { get; set; }
		public Guid? MessageTypeId { get; set; }
		public string MessageTypeName { get; set; }
		public MessageStatusEnum MessageStatus { get; set; }
		public Guid MessageGroupKey { get; set; }
		public DateTime DateCreated { get; set; }
		public string SenderDorbevexId { get; set; }
		public string ReceiverDorbevexId { get; set; }
		public Guid MissionId { get; set; }
		public string MissionExternalId { get; set; }
		public bool SendToEls { get; set; } = false;
	}
}
