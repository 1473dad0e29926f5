using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites.Messages;
using Enums;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

/// <summary>
/// Scripted exercise message for a mission; mission-scoped and geolocated, so its map position is
/// set only through SetMapPosition.
/// </summary>
[Table(nameof(SimulationMessage))]
public class SimulationMessage : SitedEntity, IGeoLocalizableEntity, IMissionPartEntity
{
    /// <summary>
    /// Refers back to the message this one was produced from; stays null for a message created
    /// directly.
    /// </summary>
    public Guid? SourceSimulationMessageIdValue { get; set; }
    // The message color.
    public SimulationItemColorEnum? Color { get; set; }

    // The message grade.
    public SimulationMessageGradeEnum Grade { get; set; }

    // The message priority
    public MessagePriorityEnum? Priority { get; set; }

    // The current message status.
    public SimulationMessageStatusEnum? Status { get; set; }

    // Whether the message is a surprise.
    public bool IsJoker { get; set; }

    // The title of the message.
    public string Title { get; set; }

    // The text concluding with this message.
    public string Text1 { get; set; }

    // The text of the message envelope.
    public string Text2 { get; set; }

    // The text of the message content.
    public string Text3 { get; set; }

    // The expected reaction
    public string ExpectedReaction { get; set; }

    // Whether the message is visible in the timeline.
    public bool IsVisibleInTimeline { get; set; }

    // Whether the message is completed.
    public bool IsCompleted { get; set; }

    // The type of message.
    public Guid MessageTypeId { get; set; }
    /// <summary>
    /// Navigation for MessageTypeId; the type is required because the key is not nullable.
    /// </summary>
    public MessageType MessageType { get; set; }

    /// <summary>
    /// Subtype is optional and is kept apart from the required MessageTypeId.
    /// </summary>
    public Guid? MessageSubTypeId { get; set; }
    public MessageSubType MessageSubType { get; set; }
    // Way of transport.
    public MessageTransportWayEnum? TransportWay { get; set; }
    // The message sender.
    public Guid? SenderId { get; set; }
    public SimulationMessageSender Sender { get; set; }

    // The message receiver.
    public Guid? ReceiverId { get; set; }
    public SimulationMessageReceiver Receiver { get; set; }

    // Wants amendments?
    public string ChangeRequest { get; set; }

    // The intended date of the message.
    public DateTime? PlannedDate { get; set; }

    // The table containing the attachments of this message.
    public ICollection<SimulationMessageAttachment> Attachments { get; set; }
    /// <summary>
    /// Private setters: map fields change only as a group through SetMapPosition, so longitude,
    /// latitude and address stay consistent.
    /// </summary>
    public double? MapLongitude { get; private set; }
    public double? MapLatitude { get; private set; }
    public string MapAddress { get; private set; }

    // Reference to the Mission
    [TemplateIgnoreClone]
    public Guid MissionId { get; set; }
    /// <summary>
    /// Left out when templates are cloned, so a copy does not keep the source mission and can be
    /// attached to another one.
    /// </summary>
    [TemplateIgnoreClone]
    public Mission Mission { get; set; }

    public Guid? MessageId { get; set; }
    public Message Message { get; set; }


    public Guid? SimulationEventId { get; set; }
    public SimulationEvent SimulationEvent { get; set; }

    public Guid? ResponsibleRoleId { get; set; }
    public Role ResponsibleRole { get; set; }

    public int LevelOfSentMessage { get; set; }

    /// <summary>
    /// A null location resets all three map fields through GeoLocation.Empty rather than throwing;
    /// the fourth tuple element is discarded because this entity has no map visibility flag.
    /// </summary>
    public void SetMapPosition(GeoLocation geoLocation)
    {
        (MapLongitude, MapLatitude, MapAddress, _) = geoLocation ?? GeoLocation.Empty;
    }
}
