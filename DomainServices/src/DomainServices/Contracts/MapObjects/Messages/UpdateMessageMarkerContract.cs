/*
 * Holds a requested change to a message marker's position, address, rotation and links, and
 * converts it to an UpdateMessageMarkerDto.
 */
using Newtonsoft.Json;
using Common.Attributes.Validation;
using Common.JsonExt;
using DomainServices.Dto.Messages;

namespace DomainServices.Contracts.MapObjects.Messages;
/// <summary>
/// Represents the new Message map position and appearance
/// </summary>
public class UpdateMessageMarkerContract
{
    [TranslatedRequired]
    public Guid? MessageId { get; set; }

    [TranslatedRequired]
    public Guid? MapId { get; set; }
    public string MapAddress { get; set; }

    [TranslatedRequired]
    public double? MapLongitude { get; set; }

    [TranslatedRequired]
    public double? MapLatitude { get; set; }

    [TranslatedRequired]
    public double? MarkerRotationAngle { get; set; }

    [JsonConverter(typeof(JsonStringForceConverter))]
    public string Links { get; set; }

    /// <summary>
    /// MessageId and MarkerRotationAngle must be present, or InvalidOperationException is thrown
    /// naming the field. Nullable coordinates are passed on unchanged. MapId is validated as
    /// required yet not placed in the dto.
    /// </summary>
    public UpdateMessageMarkerDto ToDto()
        => new UpdateMessageMarkerDto
        {
            Id = this.MessageId ?? throw new InvalidOperationException("MessageId value is required"),
            MapAddress = MapAddress,
            MapLongitude = MapLongitude,
            MapLatitude = MapLatitude,
            MarkerRotationAngle = MarkerRotationAngle ?? throw new InvalidOperationException("MarkerRotationAngle value is required"),
            Links = Links,
        };
}
