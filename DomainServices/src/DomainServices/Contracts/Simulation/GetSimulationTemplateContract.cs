/*
 * Builds the data a simulation template screen works from: a time window, days, items and the
 * option lists used to fill in messages. The constructor fills Colors, Statuses and TransportWays;
 * every other list stays null until a caller sets it.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using MediatR;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Simulation.SimulationTemplate;

namespace DomainServices.Contracts.Simulation;

public class GetSimulationTemplateContract
{
    public DateTime StartDateTime { get; set; }
    public DateTime EndDateTime { get; set; }
    public List<GetSimulationTemplateDayContract> Days { get; set; }
    /// <summary>
    /// Filtered again from Items on every read, so changes to Items show up at once; a null Items
    /// makes the read throw. An item is here only when its Priority exists and IsJoker is true.
    /// </summary>
    public List<GetSimulationTemplateItemContract> JokerItems => Items.Where(s => s.Priority?.IsJoker == true).ToList();
    /// <summary>
    /// An item with a null Priority counts as regular, as does one whose IsJoker is false.
    /// </summary>
    public List<GetSimulationTemplateItemContract> RegularItems => Items.Where(s => s.Priority == null || s.Priority.IsJoker == false).ToList();
    public List<GetSimulationTemplateItemContract> Items { get; set; }
    public List<SimulationMessagePriorityContract> MessagePriorities { get; set; }
    public List<SimulationMessagePriorityContract> EventPriorities { get; set; }
    public List<EnumImageContract<MessageStatusEnum>> Statuses { get; set; }
    public List<SimulationItemColorEnumContract> Colors { get; set; }
    public List<SimulationMessageTypeContract> MessageTypes { get; set; }
    public GetMessageFormSendersContract Senders { get; set; }
    public GetMessageFormReceiversContract Receivers { get; set; }
    public List<SimulationMessageTransportWayContract> TransportWays { get; set; }
    public SimulationItemTypeEnum SimulationItemType { get; set; }
    public GetSimulationTemplateItemContract EmptyRow { get; set; }
    public List<SimulationMessageEventContract> Events { get; set; }
    public List<SimulationMessageResponsibleRoleContrat> ResponsibleRoles { get; set; }
    public MaximumAttachmentSizeFromLocalDriveContract MaximumAttachmentSizeFromLocalDrive { get; set; }

    public GetSimulationTemplateContract()
    {
        // One color entry per SimulationItemColorEnum value, in the order Enum.GetValues returns
        // them.
        Colors = Enum.GetValues<SimulationItemColorEnum>().Select(s => new SimulationItemColorEnumContract(s)).ToList();
        Statuses = MessageStatusEnumHelper.GetOpenCompletedMessageStatuses().Select(p => new EnumImageContract<MessageStatusEnum>(p)).ToList();
        // The transport-way list is passed through ListHelper.InsertEmptyItem and then copied
        // again with ToList.
        TransportWays = ListHelper.InsertEmptyItem(MessageTransportWayEnumHelper
            .GetMessageTranportWays()
            .Select(p => new SimulationMessageTransportWayContract(p))
            .ToList())
            .ToList();
    }
}
