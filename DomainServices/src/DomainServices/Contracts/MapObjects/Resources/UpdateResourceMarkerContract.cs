/*
 * Holds a requested change to a resource marker's name, radio call, symbol, position, target
 * position, rotation and links, and converts it to an UpdateResourceMarkerDto.
 */
using Newtonsoft.Json;
using Common.Attributes.Validation;
using Common.JsonExt;
using DomainServices.Dto.Resources;

namespace DomainServices.Contracts.MapObjects.Resources;

/// <summary>
/// Represents the new resource marker map position and appearance
/// </summary>
public class UpdateResourceMarkerContract
{
    [TranslatedRequired]
    public Guid? ResourceId { get; set; }

    [TranslatedRequired]
    public Guid? MapId { get; set; }

    public string Name { get; set; }

    public string RadioCall { get; set; }

    public string SymbolLabel { get; set; }

    public string SymbolBrush { get; set; }

    public string MapAddress { get; set; }

    [TranslatedRequired]
    public double? MapLongitude { get; set; }

    [TranslatedRequired]
    public double? MapLatitude { get; set; }

    [TranslatedRequired]
    public double? MarkerRotationAngle { get; set; }

    /// <summary>
    /// Target coordinates carry no TranslatedRequired attribute, so a request may omit them.
    /// </summary>
    public double? TargetMapLongitude { get; set; }

    public double? TargetMapLatitude { get; set; }

    [JsonConverter(typeof(JsonStringForceConverter))]
    public string Links { get; set; }

    /// <summary>
    /// ResourceId and MarkerRotationAngle must be present, or InvalidOperationException names the
    /// missing one. Unlike the other update contracts here, MapId is passed into the dto. Position
    /// and target coordinates go through unchanged, so a null target stays null.
    /// </summary>
    public UpdateResourceMarkerDto ToDto()
        => new UpdateResourceMarkerDto
        {
            Id = this.ResourceId ?? throw new InvalidOperationException("ResourceId value is required"),
            MapId = MapId,
            Name = Name,
            RadioCall = RadioCall,
            SymbolLabel = SymbolLabel,
            SymbolBrush = SymbolBrush,
            MapAddress = MapAddress,
            MapLongitude = MapLongitude,
            MapLatitude = MapLatitude,
            TargetMapLongitude = TargetMapLongitude,
            TargetMapLatitude = TargetMapLatitude,
            MarkerRotationAngle = MarkerRotationAngle ?? throw new InvalidOperationException("MarkerRotationAngle value is required"),
            Links = Links,
        };
}
