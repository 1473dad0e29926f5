/*
 * Builds the list-row view of a message from one of two sources: a queried MessageDto for an
 * actual message, or a PlannedMessage with its sender. The first constructor copies entity and DTO
 * fields and takes every permission flag and the viewed state from the caller, so it decides no
 * rights itself. It also resolves the situation-report, press-release and news flags, possibly
 * with help from the parent message. The planned constructor sets IsPlanned, fixes the category to
 * Message, and leaves permission flags, numbers, role ids and mission data at their defaults.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages.Querying;
using DomainServices.Services.Messages.Internal.MessageUpdate;

namespace DomainServices.Contracts.Messages;

public class MessageContract
{
    public Guid Id { get; set; }
    public DateTime DateCreated { get; set; }
    /// <summary>
    /// Only the planned-message constructor sets this; for actual messages it stays null.
    /// </summary>
    public DateTime? DatePlanned { get; set; }
    /// <summary>
    /// Both constructors set this to false; it is never derived from the message.
    /// </summary>
    public bool IsSelected { get; set; }
    /// <summary>
    /// Holds the priority enum's underlying number; see the constructors for the fallback.
    /// </summary>
    public int Priority { get; set; }
    public EnumContract<MessageTransportWayEnum> TransportWay { get; set; }
    public string Text { get; set; }
    public string MessageTypeName { get; set; }
    public string MessageSubTypeName { get; set; }
    public string SenderName { get; set; }
    public string ReceiverName { get; set; }
    public string MapAddress { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public int Status { get; set; }
    public bool IsFavourite { get; set; }
    public bool IsNewsMessage { get; set; }
    public bool IsPressRelease { get; set; }
    public bool IsSituationReport { get; set; }
    public bool CanUpdatePressReleaseFlag { get; set; }
    public bool CanUpdateSituationReportFlag { get; set; }
    public bool CanUpdateNewsMessageFlag { get; set; }
    public bool CanComplete { get; set; }
    public bool CanProcess { get; set; }
    public bool CanForward { get; set; }
    public bool CanDelete { get; set; }
    public bool CanMarkAsNoted { get; set; }
    public EnumContract<MessageCategoryEnum> Category { get; set; }
    public bool IsViewed { get; set; }
    public string LocalNumber { get; set; }
    public string GlobalNumber { get; set; }
    public Guid? MessageSubTypeId { get; set; }

    /// <summary>
    /// Only the planned-message constructor fills this; for actual messages it stays null.
    /// </summary>
    public List<string> PlannedReceiversNames { get; set; }
    /// <summary>
    /// True only when the row is built from a PlannedMessage, and false for rows built from a
    /// MessageDto.
    /// </summary>
    public bool IsPlanned { get; set; }
    public bool HasAttachments { get; set; }
    public bool IsInMission { get; set; }
    public Guid? MissionId { get; set; }
    public int? MissionYearId { get; set; }
    public DateTime? MissionStartDate { get; set; }
    public bool IsParentMission { get; set; }
    public List<RelatedMessageContract> RelatedMessage { get; set; }
    public Guid? ReceiverRoleId { get; set; }
    public Guid? ReceiverDepartmentStationId { get; set; }
    public Guid? SenderRoleId { get; set; }
    public Guid? SenderDepartmentStationId { get; set; }
    public string ReceiverText { get; set; }
    public string SenderText { get; set; }
    public bool HasChildMessages { get; set; }
    public string DispatchNumber { get; set; }

    /// <summary>
    /// The Can* flags and isViewed are copied as given. message must be non-null, and its Entity
    /// must be set because it is read directly.
    /// </summary>
    public MessageContract(MessageDto message, bool canUpdatePressRelease, bool canUpdateSituationReport, bool canUpdateNewsMessageFlag, bool canComplete, 
        bool canProcess, bool canForward, bool canDelete, bool canMarkAsNoted, bool isViewed)
    {
        if (message == null)
            throw new ArgumentNullException(nameof(message));

        IsPlanned = false;
        DateCreated = message.Entity.DateCreated;
        IsSelected = false;
        ReceiverText = message.ReceiverText;
        // Receiver and sender names receive the same text as the matching Text fields, so for
        // actual messages each pair holds equal values.
        ReceiverName = message.ReceiverText;
        SenderText = message.SenderText;
        SenderName = message.SenderText;
        ReceiverRoleId = message.ReceiverRoleId;
        SenderRoleId = message.SenderRoleId;
        SenderDepartmentStationId = message.SenderDepartmentStationId;
        ReceiverDepartmentStationId = message.ReceiverDepartmentStationId;
        Id = message.Entity.Id;
        MessageTypeName = message.MessageTypeName;
        MessageSubTypeName = message.MessageSubTypeName;
        // A null priority becomes 0; otherwise the enum's number is used. For example, a priority
        // stored with underlying value 2 gives 2.
        Priority = message.Entity.Priority.HasValue ? (int)message.Entity.Priority.Value : 0;
        Status = (int)message.Entity.Status;
        Text = message.Entity.Text;
        TransportWay = new EnumContract<MessageTransportWayEnum>(message.Entity.TransportWay);
        IsFavourite = message.IsFavourite;
        CanUpdatePressReleaseFlag = canUpdatePressRelease;
        CanUpdateSituationReportFlag = canUpdateSituationReport;
        CanUpdateNewsMessageFlag = canUpdateNewsMessageFlag;
        MapAddress = message.Entity.MapAddress;
        MapLatitude = message.Entity.MapLatitude;
        MapLongitude = message.Entity.MapLongitude;
        Category = new EnumContract<MessageCategoryEnum>(message.Entity.Category);
        CanComplete = canComplete;
        CanProcess = canProcess;
        CanForward = canForward;
        CanDelete = canDelete;
        CanMarkAsNoted = canMarkAsNoted;
        MessageSubTypeId = message.Entity.MessageSubTypeId;
        LocalNumber = message.Entity.LocalNumber;
        GlobalNumber = message.Entity.GlobalNumber;
        IsViewed = isViewed;
        HasAttachments = message.HasAttachments;
        // IsInMission reads the entity's MissionId, while MissionId below comes from the DTO, so
        // the two come from different sources.
        IsInMission = message.Entity.MissionId.HasValue;
        MissionId = message.MissionId;
        MissionYearId = message.MissionYearId;
        MissionStartDate = message.MissionStartDate;
        IsParentMission = message.IsParentMission;
        RelatedMessage = message.RelatedMessages;
        HasChildMessages = message.HasChildMessages;
        DispatchNumber = message.DispatchNumber;

        // Use main message flags
        if (MessageUpdateFlagSubservice.CategoriesThatUseMainMessageFlags.Contains(message.Entity.Category) && message.Entity.ParentMessage != null)
        {
            // For categories listed in the flag subservice, a flag counts if the parent or this
            // message has it set. For example, a parent with IsPressRelease true and a child with
            // false gives true, so the child cannot show a flag as cleared while its parent holds
            // it.
            var mainMessage = message.Entity.ParentMessage;
            IsSituationReport = mainMessage.IsSituationReport || message.Entity.IsSituationReport;
            IsPressRelease = mainMessage.IsPressRelease || message.Entity.IsPressRelease;
            IsNewsMessage = mainMessage.IsNewsMessage || message.Entity.IsNewsMessage;
        }
        else
        {
            // Messages of other categories, and any message whose ParentMessage is null, use only
            // their own flags.
            IsSituationReport = message.Entity.IsSituationReport;
            IsPressRelease = message.Entity.IsPressRelease;
            IsNewsMessage = message.Entity.IsNewsMessage;
        }
    }
    
    /// <summary>
    /// Constructs MessageContract for planned message.
    /// </summary>
    public MessageContract(PlannedMessage message, PlannedMessageSender sender)
    {
        if (message == null)
            throw new ArgumentNullException(nameof(message));

        IsPlanned = true;
        Id = message.Id;
        DateCreated = message.DateCreated;
        DatePlanned = message.DatePlanned;
        IsSelected = false;
        // A planned message whose MessageType is null gives a null type name.
        MessageTypeName = message.MessageType?.Name;
        // Planned priority is not nullable, so there is no fallback to 0 as in the other
        // constructor.
        Priority = (int)message.Priority;
        // sender must be non-null because its Text is read; SenderText itself stays null for
        // planned rows.
        SenderName = sender.Text;
        Status = (int)message.Status;
        Text = message.Text;
        TransportWay = new EnumContract<MessageTransportWayEnum>(message.TransportWay);
        MapAddress = message.MapAddress;
        MapLatitude = message.MapLatitude;
        MapLongitude = message.MapLongitude;
        // The category is fixed to Message rather than read from the entity.
        Category = new EnumContract<MessageCategoryEnum>(MessageCategoryEnum.Message);
        // Receivers must be non-null here; the list keeps the text of every receiver, CC ones
        // included, in the entity's order.
        PlannedReceiversNames = message.Receivers.Select(x => x.Text).ToList();
    }
}
