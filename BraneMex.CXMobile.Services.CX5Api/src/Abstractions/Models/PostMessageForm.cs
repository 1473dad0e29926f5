using System.ComponentModel.DataAnnotations;

namespace BraneMex.CXMobile.Services.CX5Api.Abstractions.Models;

/// <summary>
/// Values start at 1, so the default value 0 is not a defined status.
/// </summary>
public enum MessageProcessingStatusEnum
{
    Open = 1, 
    InProcess = 2, 
    Completed = 3
}

public class BaseResponse
{
    public bool Success { get; set; }
    public string? Message { get; set; }
    public Guid? Id { get; set; }
}

/// <summary>
/// Text, MissionId, RoleId and Sender are required members, so every object initializer must set
/// them or it fails to compile.
/// </summary>
public class PostMessageForm
{
    public Guid? PlannedMessageId { get; set; }
    /// <summary>
    /// The message text.
    /// </summary>
    public required string Text { get; set; }

    /// <summary>
    /// Gets or sets ID of the mission.
    /// </summary>
    public required Guid MissionId { get; set; }
    
    public required Guid RoleId { get; set; }

    public IEnumerable<AddMessageReceiverContract>? Receivers { get; set; }
    public IEnumerable<AddMessageCCReceiverContract>? CCReceivers { get; set; }
    /// <summary>
    /// Required, yet every field of the sender is nullable, so an empty sender still satisfies the
    /// requirement.
    /// </summary>
    public required AddMessageSenderContract Sender { get; set; }

    public Guid? MessageTypeId { get; set; } //Einsatzmeldung, Einsatzbefehl, etc.
    public Guid? MessageSubTypeId { get; set; }
    /// <summary>
    /// Plain ints with no enum behind them; the listed meanings are not enforced here.
    /// </summary>
    public int? Direction { get; set; } //Eingehend / Ausgehend
    public int? TransportWay { get; set; } //Telefon, Funk
    public int? Priority { get; set; } = null;
    public int? Status { get; set; } = null; //Concept, Pending, Completed
    /// <summary>
    /// new int() is 0, so Accuracy is 0 unless set.
    /// </summary>
    public int Accuracy { get; set; } = new int();
    /// <summary>
    /// Gets or sets a value indicating whether the message is a note (log entry).
    /// </summary>
    public bool IsNote { get; set; } = false;
    /// <summary>
    /// Wann ist diese Meldung für die Empfänger geplant
    /// </summary>
    public DateTime? DatePlannedAt { get; set; }
    
    /// <summary>
    /// Wann ist diese Meldung für die Empfänger geplant
    /// </summary>
    public TimeSpan? TimePlannedAt { get; set; }
    
    public DateTime? AlarmAt { get; set; }
    
    //Map Properties
    public string? MapAddress { get; set; }
    /// <summary>
    /// Double here, while PostMessageReq carries coordinates as int, so fractional degrees do not
    /// carry over between the two as they stand.
    /// </summary>
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public bool IsStorybookMessagePrint { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the message should be sent directly. If false, the message will be saved as a concept.
    /// </summary>
    public bool ShouldBeSent { get; set; } = true;
    /// <summary>
    /// Separate from ParentMessageId below; both are optional and independent in this form.
    /// </summary>
    public Guid? RelatedMessageId { get; set; }
    
    /// <summary>
    /// 1 - DispatchOrder
    /// 2 - RelatedNote
    /// 3 - MessageForCheck
    /// 4 - GeneralNote
    /// </summary>
    public int Category { get; set; }
    public Guid? ParentMessageId { get; set; }
}

/// <summary>
/// All identifiers are optional; Text covers a sender none of them describes.
/// </summary>
public class AddMessageSenderContract
{
    public Guid? RoleId { get; set; }
    public Guid? MissionResourceId { get; set; }
    public Guid? OrganogramAreaId { get; set; }
    /// <summary>
    /// If the sender is not one of previous types, some text used for describing the sender should be provided.
    /// </summary>
    public string? Text { get; set; }
}

public class AddMessageCCReceiverContract
{
    public Guid? RoleId { get; set; }
    public Guid? ReceiverGroupId { get; set; }
    public Guid? DepartmentId { get; set; }
    /// <summary>
    /// If the receiver is not one of previous types, some text used for describing the receiver should be provided.
    /// </summary>
    public string? Text { get; set; }
}

/// <summary>
/// Unlike the sender and CC receiver, this also accepts a receiver group, department and mission
/// identifier.
/// </summary>
public class AddMessageReceiverContract
{
    public Guid? RoleId { get; set; }
    public Guid? MissionResourceId { get; set; }
    public Guid? OrganogramAreaId { get; set; }
    public Guid? ReceiverGroupId { get; set; }
    public Guid? DepartmentId { get; set; }
    public Guid? MissionId  { get; set; }
    public string? Text  { get; set; }
}
