/*
 * Presents a message as a map marker, copied from a MessageMarkerDto. It carries position, address
 * and rotation, plus sender, receivers, send time, text, number, type names, category and links.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using Newtonsoft.Json;
using Common.JsonExt;
using DomainServices.Dto.Messages;

namespace DomainServices.Contracts.MapObjects.Messages;

/// <summary>
/// Represents a map marker for a Message.
/// </summary>
public class GetMessageMarkerContract
{
    public Guid MessageId { get; set; }

    public double MapLongitude { get; set; }

    public double MapLatitude { get; set; }
    public string MapAddress { get; set; }
    public double MarkerRotationAngle { get; set; }
    public string SenderName { get; set; }
    public IEnumerable<string> ReceiverNames { get; set; }
    public DateTime? DateSent { get; set; }
    public string Message { get; set; }
    public string MessageNumber { get; set; }
    public string MessageTypeName { get; set; }

    public string MessageSubTypeName { get; set; }

    public EnumContract<MessageCategoryEnum> MessageCategory { get; set; }

    /// <summary>
    /// Links is serialized through JsonStringForceConverter rather than Newtonsoft's default string
    /// handling.
    /// </summary>
    [JsonConverter(typeof(JsonStringForceConverter))]
    public string Links { get; set; }

    /// <summary>
    /// Leaves every field at its default, so ReceiverNames and MessageCategory are null.
    /// </summary>
    public GetMessageMarkerContract() {}

    public GetMessageMarkerContract(MessageMarkerDto dto)
    {
        if (dto == null)
        {
            throw new ArgumentNullException(nameof(dto));
        }

        MessageId = dto.MessageId;
        MapLongitude = dto.MapLongitude;
        MapLatitude = dto.MapLatitude;
        MapAddress = dto.MapAddress;
        MarkerRotationAngle = dto.MarkerRotationAngle;
        Message = dto.Message;
        SenderName = dto.SenderName;
        // Assigned directly, so ReceiverNames and the dto refer to the same sequence object.
        ReceiverNames = dto.ReceiverNames;
        DateSent = dto.DateSent;
        MessageNumber = dto.MessageNumber;
        MessageTypeName = dto.MessageTypeName;
        MessageSubTypeName = dto.MessageSubTypeName;
        // The raw enum value from the dto is wrapped in an EnumContract before being exposed.
        MessageCategory = new EnumContract<MessageCategoryEnum>(dto.MessageCategory);
        Links = dto.Links;
    }
}
