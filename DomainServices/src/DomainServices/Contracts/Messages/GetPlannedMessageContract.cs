/*
 * Copies a PlannedMessage entity into a contract. Scalar fields map one to one. The original
 * sender and each receiver are converted through their own contracts. Attachments arrive from the
 * caller already built.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Messages;

public class GetPlannedMessageContract
{
    public Guid Id { get; set; }

    public string Text { get; set; }

    public MessageStatusEnum Status { get; set; }

    public MessagePriorityEnum Priority { get; set; }

    public MessageDirectionEnum Direction { get; set; }

    public MessageTransportWayEnum TransportWay { get; set; }

    public MessageAccuracyEnum Accuracy { get; set; }

    public Guid MessageTypeId { get; set; }

    public Guid? MessageSubTypeId { get; set; }

    public DateTime DatePlanned { get; set; }

    public DateTime? DateReminder { get; set; }
    
    public string MapAddress { get; set; }

    public double? MapLongitude { get; set; }

    public double? MapLatitude { get; set; }

    public GetPlannedMessageSenderContract Sender { get; set; }

    public List<GetPlannedMessageReceiverContract> Receivers { get; set; }

    public List<GetPlannedMessageReceiverContract> CcReceivers { get; set; }

    public List<GetPlannedMessageAttachmentContract> Attachments { get; set; }

    public GetPlannedMessageContract(PlannedMessage message, IEnumerable<GetPlannedMessageAttachmentContract> attachments)
    {
        // Only message is checked; attachments must also be non-null because ToList is called on
        // it below.
        if (message == null)
            throw new ArgumentNullException(nameof(message));

        Id = message.Id;
        Text = message.Text;
        Status = message.Status;
        Priority = message.Priority;
        Direction = message.Direction;
        TransportWay = message.TransportWay;
        Accuracy = message.Accuracy;
        MessageTypeId = message.MessageTypeId;
        MessageSubTypeId = message.MessageSubTypeId;
        DatePlanned = message.DatePlanned;
        DateReminder = message.DateReminder;
        MapAddress = message.MapAddress;
        MapLongitude = message.MapLongitude;
        MapLatitude = message.MapLatitude;
        // If there is no original sender, Sender stays null, so the sender contract's null guard
        // never fires.
        Sender = message.OriginalSender != null ? new GetPlannedMessageSenderContract(message.OriginalSender) : null;
        // Receivers are split by IsCC: non-CC receivers go here and CC receivers go into
        // CcReceivers, so each receiver lands in exactly one list. If Receivers is null, both
        // lists stay null rather than empty.
        Receivers = message.Receivers?.Where(x => !x.IsCC).Select(x => new GetPlannedMessageReceiverContract(x)).ToList();
        CcReceivers = message.Receivers?.Where(x => x.IsCC).Select(x => new GetPlannedMessageReceiverContract(x)).ToList();
        // The attachments sequence is materialised here, so a lazy query passed in runs at this
        // point.
        Attachments = attachments.ToList();
    }
}
