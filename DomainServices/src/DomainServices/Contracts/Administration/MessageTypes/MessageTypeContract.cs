/*
 * Builds a read-only view of a message type entity. Plain fields are copied across, and each enum
 * value is wrapped in an EnumContract. The supplied receivers become MessageTypeReceiverContract
 * items, and each one is given the same roles list. Direction, TransportWay, Status and Accuracy
 * stay null whenever the entity's value is null, while Priority and Color are always wrapped.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using System.Linq;

namespace DomainServices.Contracts.Administration.MessageTypes;

public class MessageTypeContract
{
	public Guid Id { get; set; }
	public string Name { get; set; } = null!;
	public EnumContract<MessagePriorityEnum> Priority { get; set; } = null!;
	public EnumContract<MessageDirectionEnum>? Direction { get; set; } = null!;
	public EnumContract<MessageTransportWayEnum>? TransportWay { get; set; }
	public EnumContract<MessageStatusEnum>? Status { get; set; }
	public EnumContract<MessageAccuracyEnum>? Accuracy { get; set; }
	public BasicColorEnumContract Color { get; set; } = null!;
	public bool DefaultForDiary { get; set; }
	/// <summary>
	/// The constructor always assigns a list here, which is empty when no receivers are passed.
	/// </summary>
	public IList<MessageTypeReceiverContract>? Receiver { get; set; } = null!;
	public bool IsNote { get; set; }
	public Guid? DefaultSenderRoleId { get; set; }
	public bool VisibleInDiaryMode { get; set; }
	public bool VisibleInNormalMode { get; set; }
	public bool SendToEls { get; set; }

	public MessageTypeContract(MessageType messageType, List<MessageTypeReceiver> messageTypeReceivers, List<Role> roles)
	{
		Id = messageType.Id;
		Name = messageType.Name;
		Priority = new EnumContract<MessagePriorityEnum>(messageType.Priority);
		// The entity's enum is nullable, so `.Value` is read only after the null check; an unset
		// direction yields a null contract, not a default enum.
		Direction = messageType.Direction != null ? new EnumContract<MessageDirectionEnum>(messageType.Direction.Value) : null;
		TransportWay = messageType.TransportWay != null ? new EnumContract<MessageTransportWayEnum>(messageType.TransportWay.Value) : null;
		Status = messageType.Status != null ? new EnumContract<MessageStatusEnum>(messageType.Status.Value) : null;
		Accuracy = messageType.Accuracy != null ? new EnumContract<MessageAccuracyEnum>(messageType.Accuracy.Value) : null;
		Color = new BasicColorEnumContract(messageType.Color);
		// The entity's IsDefaultForDiary is exposed under the shorter name DefaultForDiary.
		DefaultForDiary = messageType.IsDefaultForDiary;
		// Each receiver is mapped against the full roles list, so the caller must pass every role
		// a receiver may refer to.
		Receiver = messageTypeReceivers.Select(receiver => new MessageTypeReceiverContract(receiver, roles)).ToList();
		IsNote = messageType.IsNote;
		DefaultSenderRoleId = messageType.DefaultSenderRoleId;
		VisibleInDiaryMode = messageType.VisibleInDiaryMode;
		VisibleInNormalMode = messageType.VisibleInNormalMode;
		SendToEls = messageType.SendToEls;
	}
}
