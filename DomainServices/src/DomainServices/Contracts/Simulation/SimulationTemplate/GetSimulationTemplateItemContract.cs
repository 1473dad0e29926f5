/*
 * Flat view of one template item of any type. Message, event and information fields sit side by
 * side, SimulationItemType names the kind, and DateTime merges the three possible times into one
 * value.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Messages.Senders;

namespace DomainServices.Contracts.Simulation.SimulationTemplate;

public class GetSimulationTemplateItemContract
{
    public Guid? Id { get; set; }
    public SimulationItemTypeEnum SimulationItemType { get; set; }
    public SimulationItemColorEnumContract? Color { get; set; }
    public SimulationMessagePriorityContract? Priority { get; set; }
    public SimulationMessageTypeContract? MessageType { get; set; }
    public bool ShowInTimeline { get; set; }
    public bool Completed { get; set; }
    public Guid? EventId { get; set; }
    /// <summary>
    /// TransportWay is not nullable here, unlike in the edit contract, so an unset value reads as
    /// the enum's default member.
    /// </summary>
    public MessageTransportWayEnum TransportWay { get; set; }
    public string? MapAddress { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }

    /// <summary>
    /// Returns the first non-null of message time, event start and information time, in that order.
    /// For example, MessageDateTime null, StartEventDateTime 08:00 and InformationDateTime 09:00
    /// give 08:00, and all three null give null.
    /// </summary>
    public DateTime? DateTime => MessageDateTime ?? StartEventDateTime ?? InformationDateTime;

    public DateTime? MessageDateTime { get; set; }
    
    public int Level { get; set; }
    public string? ChangeRequest { get; set; }
    public string? Headline { get; set; }
    public string? Text1 { get; set; }
    public string? Text2 { get; set; }
    public string? Text3 { get; set; }
    public string? Comment { get; set; }
    public MessageReceiverContract? Receiver { get; set; }
    public MessageSenderContract? Sender { get; set; }
    public bool HasAttachments { get; set; }
    public string? EventDescription { get; set; }
    public DateTime? EndEventDateTime { get; set; }
    public DateTime? StartEventDateTime { get; set; }
    public DateTime? InformationDateTime { get; set; }
    public string? Information { get; set; }
    public SimulationMessageResponsibleRoleContrat? ResponsibleRole { get; set; }
    public string? LocalNumber { get; set; }
    public string? GlobalNumber { get; set; }
    /// <summary>
    /// Priority options offered while editing an event; null when not supplied.
    /// </summary>
    public List<SimulationMessagePriorityContract>? EventPrioritiesInEditMode { get; set; }
    /// <summary>
    /// Held separately from ShowInTimeline, and the two flags are set independently.
    /// </summary>
    public bool EventShowInTimeline { get; set; }
}
