/*
 * Storybook message entry: numbers, send and completion state, status and grade images, type and
 * subtype, priority, transport way, three texts, event link, receiver, sender, the linked sent
 * message and map location.
 */
using System;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Simulation;

public class StorybookMessageContract : StorybookItemContract
{
    /// <summary>
    /// Hides the base Type, so it reads Message only through this type.
    /// </summary>
    public new SimulationItemTypeEnum Type => SimulationItemTypeEnum.Message;
    public string? LocalNumber { get; set; }
    public string? GlobalNumber { get; set; }
    public bool IsSend { get; set; }
    /// <summary>
    /// Status, Priority, TransportWay, Receiver and Sender start as null! and must be assigned by
    /// whoever builds the entry, while Grade and SentMessage may stay null.
    /// </summary>
    public EnumImageContract<SimulationMessageStatusEnum> Status { get; set; } = null!;
    public bool IsJoker { get; set; }
    public string? MessageTypeName { get; set; }
    public Guid? MessageTypeId { get; set; }
    public Guid? MessageSubTypeId { get; set; }
    public string? MessageSubTypeName { get; set; }
    public bool IsCompleted { get; set; }
    public EnumContract<MessagePriorityEnum> Priority { get; set; } = null!;
    public EnumContract<MessageTransportWayEnum> TransportWay { get; set; } = null!;
    public string? Text1 { get; set; }
    public string? Text2 { get; set; }
    public string? Text3 { get; set; }
    public bool HasAttachments { get; set; }
    public string? ExpectedReaction { get; set; }
    public bool IsVisibleInTimeline { get; set; }
    public string? EventTitle { get; set; }
    public Guid? EventId { get; set; }
    /// <summary>
    /// Held separately from the message's own IsJoker flag.
    /// </summary>
    public bool IsJokerEvent { get; set; }
    public EnumImageContract<SimulationMessageGradeEnum>? Grade { get; set; }
    /// <summary>
    /// The receiver and sender constructors throw on a null entity.
    /// </summary>
    public StorybookItemReceiverContract Receiver { get; set; } = null!;
    public StorybookItemSenderContract Sender { get; set; } = null!;
    public StorybookSentMessageContract? SentMessage { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public string? MapAddress { get; set; }
}
