/*
 * Gathers everything a message type edit form needs: one option list per enum, built from the enum
 * helpers, plus the roles split into two lists. Statuses come from
 * GetOpenCompletedMessageStatuses, while each of the other enums uses its helper's general getter.
 * The two-argument constructor first runs the one-argument constructor through `this(roles)` to
 * fill every list, and then attaches the message type being edited.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using System.Linq;

namespace DomainServices.Contracts.Administration.MessageTypes;

public class MessageTypeFormContract
{
    public List<EnumContract<MessagePriorityEnum>> Priorities { get; set; } = null!;
    public List<EnumContract<MessageDirectionEnum>> Directions { get; set; } = null!;
    public List<EnumContract<MessageTransportWayEnum>> TransportWays { get; set; } = null!;
    public List<EnumContract<MessageStatusEnum>> Statuses { get; set; } = null!;
	public List<EnumContract<MessageAccuracyEnum>> Accuracies { get; set; } = null!;
    public List<BasicColorEnumContract> Colors { get; set; } = null!;
    /// <summary>
    /// Roles and DorbevexRoles start empty and are then replaced in the constructor by filtered
    /// lists.
    /// </summary>
    public List<BaseEntityContract> Roles { get; set; } = new List<BaseEntityContract>();
    public List<BaseEntityContract> DorbevexRoles { get; set; } = new List<BaseEntityContract>();
    /// <summary>
    /// Stays null when the one-argument constructor is used, which gives a form with options but no
    /// message type.
    /// </summary>
    public MessageTypeContract MessageType { get; set; } = null!;

    public MessageTypeFormContract(List<Role> roles)
    {
        // Each helper's values are projected into new contract objects, so later edits to these
        // lists do not reach the helpers.
        Accuracies = MessageAccuracyEnumHelper.GetMessageAccuracies().Select(p => new EnumContract<MessageAccuracyEnum>(p)).ToList();
        Colors = MessageTypeColorEnumHelper.GetMessageTypeColors().Select(p => new BasicColorEnumContract(p)).ToList();
        Directions = MessageDirectionEnumHelper.GetMessageDirections().Select(p => new EnumContract<MessageDirectionEnum>(p)).ToList();
        Priorities = MessagePriorityEnumHelper.GetMessagePriorities().Select(p => new EnumContract<MessagePriorityEnum>(p)).ToList();
        Statuses = MessageStatusEnumHelper.GetOpenCompletedMessageStatuses().Select(p => new EnumContract<MessageStatusEnum>(p)).ToList();
        TransportWays = MessageTransportWayEnumHelper.GetMessageTranportWays().Select(p => new EnumContract<MessageTransportWayEnum>(p)).ToList();

        // Each role lands in exactly one list: DorbevexRoles when its functions mark it as an
        // Dorbevex role, Roles otherwise.
        Roles = roles.Where(x => !new RoleFunctions(x.Functions).DorbevexRole).Select(p => new BaseEntityContract
        {
			Id = p.Id,
			Name = p.Name,
		}).ToList();

		// A fresh RoleFunctions is built from x.Functions again here, one per role for each of the
		// two filters; the two conditions are exact opposites, so no role is dropped or
		// duplicated.
		DorbevexRoles = roles.Where(x => new RoleFunctions(x.Functions).DorbevexRole).Select(p => new BaseEntityContract
        {
            Id = p.Id,
            Name = p.Name,
        }).ToList();
    }

    /// <summary>
    /// The chained `this(roles)` runs before this body, so every option list is already filled when
    /// MessageType is assigned.
    /// </summary>
    public MessageTypeFormContract(MessageTypeContract messageTypeContract, List<Role> roles) : this(roles)
    {
		MessageType = messageTypeContract;
	}
}
